/*
 * Turns stored report templates into exported files and merges PDF byte arrays into one file.
 * `imprimir` works through the templates of a request in order. For each one it fetches the stored
 * template version, writes it under a per-request GUID folder, loads it into a ReportDocument and
 * points it at a database through `SetOdbcConnection`. It then sets the parameters and paper,
 * exports PDF or text, and returns the bytes with the SQL the engine ran. `Merge` is separate: it
 * orders binary PDFs by a sort key and appends their pages to a new file. The paper step can
 * register a custom form on the printer and later re-register the saved default one.
 */
using DrateVio.Helpers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using iTextSharp.text.pdf;
using Logger;
using Model.Arquivo;
using Model.RPT;
using MJMCustomPrintForm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CrystalDecisions.CrystalReports.Engine;
using iTextSharp.text;
using DAL.Repositorio.Base;
using System.Drawing.Printing;
using System.IO;
using System.Configuration;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using CrystalDecisions.Shared;
using Newtonsoft.Json;
using System.Net.Http;
using CrystalDecisions.ReportAppServer;
using DAL.Repositorio.Arquivo;
using System.Web.UI;

namespace BLL.RPT
{
    /// <summary>
    /// Instances hold no fields of their own; the only shared state is the static temp root, so
    /// several calls can run on one instance, each under its own GUID folder.
    /// </summary>
    public class Imprimir
    {
        /// <summary>
        /// Root for temporary work: a TempRPT folder beside the application's base directory. It is
        /// used unless the caminhogerartemporario setting names another root.
        /// </summary>
        private static readonly string tempRPTFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TempRPT");

        /// <summary>
        /// Points the report and every subreport at a PostgreSQL database through ODBC, using the
        /// credentials in `conexao`. It returns the same ReportDocument it was given, changed in
        /// place. If no PostgreSQL driver is installed at all, it returns the report untouched,
        /// without even calling SetDatabaseLogon.
        /// </summary>
        public static ReportDocument SetOdbcConnection(ReportDocument report, ConexaoBancoDados conexao)
        {
            // Both driver kinds start as allowed; only an explicit "FALSE" in the config turns one
            // off.
            var driverUnicodeValido = true;
            var driverAnsiValido = true;

            try
            {
                // A missing key makes ToString throw on null, and the empty catch swallows it. If
                // the Unicode key is missing, the ANSI key is never read, so the ANSI driver stays
                // allowed even when that key says "FALSE".
                if (System.Configuration.ConfigurationManager.AppSettings["RPTDriverUNICODE"].ToString().ToUpper() == "FALSE") driverUnicodeValido = false;
                if (System.Configuration.ConfigurationManager.AppSettings["RPTDriverANSI"].ToString().ToUpper() == "FALSE") driverAnsiValido = false;
            }
            catch { };

            // Driver names come from the machine's ODBC driver list, and the choice below is made
            // by exact name match against it.
            hOdbcDataSource odbc = new hOdbcDataSource();
            List<string> NomeDrivers = odbc.GetDriverNames();
            string DriverConexao = "";

            // Order of preference: "PostgreSQL Unicode", then "PostgreSQL ANSI", then plain
            // "PostgreSQL", then any name containing "PostgreSQL". With RPTDriverUNICODE=FALSE and
            // both Unicode and ANSI drivers installed, the ANSI driver is picked.
            if (NomeDrivers.Exists(x => x == "PostgreSQL Unicode") && driverUnicodeValido)
            {
                DriverConexao = "PostgreSQL Unicode";
            }
            else if (NomeDrivers.Exists(x => x == "PostgreSQL ANSI") && driverAnsiValido)
            {
                DriverConexao = "PostgreSQL ANSI";
            }
            else if (NomeDrivers.Exists(x => x == "PostgreSQL"))
            {
                DriverConexao = "PostgreSQL";
            }
            else
            {
                // Last resort is the first listed driver whose name merely contains "PostgreSQL".
                // Null or empty entries are skipped so Contains never runs on null.
                DriverConexao = NomeDrivers.Where(x => !string.IsNullOrEmpty(x) && x.Contains("PostgreSQL")).FirstOrDefault();

                // No match at all leaves the report with the connection info stored in the
                // template.
                if (DriverConexao == null) return report;
            }

            // A null or empty password is passed as an empty string, both here and in every
            // SetConnection call below.
            report.SetDatabaseLogon(conexao.usuario, string.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha, conexao.servidor, conexao.banco);

            // Each data source of the main report gets the same server, database and credentials,
            // so a template built against several sources ends up reading from one database.
            foreach (CrystalDecisions.Shared.IConnectionInfo connection in report.DataSourceConnections)
            {
                if (!string.IsNullOrEmpty(conexao.porta))
                {
                    // With a port, the server argument becomes a full ODBC connection string. For
                    // example, driver "PostgreSQL Unicode", server "db01" and port "5432" give
                    // "Driver={PostgreSQL Unicode};Server=db01;Port=5432;".
                    connection.SetConnection("Driver={" + DriverConexao + "};Server=" + conexao.servidor + ";Port=" + conexao.porta + ";", conexao.banco, conexao.usuario, string.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                }
                else
                {
                    // Without a port, only the bare server name is passed, so the driver's own
                    // default port applies.
                    connection.SetConnection(conexao.servidor, conexao.banco, conexao.usuario, string.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                }
            }

            // Subreports keep their own connection lists, so each one is cast to ReportDocument
            // and rewired the same way. Otherwise they would still query the server stored in the
            // template.
            foreach (var subreport in report.Subreports)
            {
                var ss = (ReportDocument)subreport;

                foreach (CrystalDecisions.Shared.IConnectionInfo connection in ss.DataSourceConnections)
                {
                    if (!string.IsNullOrEmpty(conexao.porta))
                    {
                        connection.SetConnection("Driver={" + DriverConexao + "};Server=" + conexao.servidor + ";Port=" + conexao.porta + ";", conexao.banco, conexao.usuario, string.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                    }
                    else
                    {
                        connection.SetConnection(conexao.servidor, conexao.banco, conexao.usuario, string.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                    }
                }
            }
            // The caller in `imprimir` ignores this return value and relies on the in-place
            // change.
            return report;
        }

        /// <summary>
        /// Builds one output file per entry of `solicitacaoImpressao.rpts` and gathers the results.
        /// For each entry the stages run in this order: fetch template, create engine object, write
        /// temp .rpt, load, connect, set parameters, set paper, export, read back. An error in any
        /// stage except paper stops the whole request. It marks the current document and the
        /// overall result as Error, puts message, inner exception and stack trace into
        /// `mensagemResposta`, and returns at once, so entries after it are never processed.
        /// </summary>
        public RetornoImpressao imprimir(SolicitacaoImpressao solicitacaoImpressao)
        {
            // The three repositories are disposed when the method leaves, including on every early
            // return inside the loop.
            RetornoImpressao retorno = new RetornoImpressao();

            using (DAL.Repositorio.Arquivo.RelatorioUpload daoRPTUpload = new DAL.Repositorio.Arquivo.RelatorioUpload())
            using (DAL.Repositorio.Arquivo.Relatorio daoRPT = new DAL.Repositorio.Arquivo.Relatorio())
            using (DAL.Repositorio.Arquivo.TipoPapelImpressora daoTipoPapelImpressora = new DAL.Repositorio.Arquivo.TipoPapelImpressora())
            {
                string guidPasta = "";
                string caminhoPasta = "";
                string caminhoPastaRPT = "";
                string caminhoPastaImpressao = "";

                // The overall status starts as success and is only ever lowered to Error, each
                // time right before an early return.
                retorno.situacaoProcessamentoDocumentos = Model.RPT.SituacaoProcessamento.ObtidoSucesso;

                // A null request gets an Error result with no document entries.
                if (solicitacaoImpressao == null)
                {
                    retorno.mensagemResposta = "Solicitação para impressão incorreta";
                    retorno.situacaoProcessamentoDocumentos = Model.RPT.SituacaoProcessamento.Error;

                    return retorno;
                }
                // Folder layout for one call: <root>/<guid>/Impressao/RPT. The GUID keeps
                // concurrent calls from writing into each other's files.
                try
                {
                    Util.Arquivo.createFolder(tempRPTFolder);

                    guidPasta = System.Guid.NewGuid().ToString();

                    // An empty or missing caminhogerartemporario setting falls back to
                    // tempRPTFolder as the root. TempRPT is still created either way, before this
                    // check.
                    if (string.IsNullOrEmpty(System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["caminhogerartemporario"])))
                    {
                        caminhoPasta = System.IO.Path.Combine(tempRPTFolder, guidPasta);
                    }
                    else
                    {
                        caminhoPasta = System.IO.Path.Combine(System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["caminhogerartemporario"]), guidPasta);
                    }

                    // At this point both variables hold folder paths. Later, inside the loop, they
                    // are reassigned to file paths.
                    caminhoPastaImpressao = System.IO.Path.Combine(caminhoPasta, "Impressao");
                    caminhoPastaRPT = System.IO.Path.Combine(caminhoPastaImpressao, "RPT");

                    Util.Arquivo.createFolder(caminhoPastaImpressao);
                    Util.Arquivo.createFolder(caminhoPastaRPT);
                }
                catch (Exception ex)
                {
                    // Folder creation failures are logged twice, once with the exception and once
                    // with a fixed text, and are reported in full in the response.
                    Logger.Logger.error(this.ToString(), ex);
                    Logger.Logger.error(this.ToString(), "Erro ao criar a pasta temporaria", "");
                    retorno.mensagemResposta = "Erro ao criar a pasta temporaria";

                    string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                    string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamento.Error;
                    retorno.mensagemResposta = String.Format("Erro ao criar a pasta temporaria" +
                                   " - Message: {0};\r\n" +
                                   " InnerException: {1};\r\n" +
                                   " StackTrace: {2};",
                                   mensagem,
                                   innerException,
                                   stackTrace);

                    return retorno;
                }
                // Entries are processed one at a time. A null `rpts` list throws here, outside any
                // try in this method, so it reaches the caller as an exception.
                foreach (Model.RPT.RPT rpt in solicitacaoImpressao.rpts)
                {
                    CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = null;
                    Model.Arquivo.RelatorioUpload relatorioUpload = null;

                    // Each document entry is added to the response before its work starts, so a
                    // failed entry still appears in `retornoImpressaoDocumento`, carrying its own
                    // error message.
                    RetornoImpressaoDocumento retornoImpressaoDocumento = new RetornoImpressaoDocumento();

                    retornoImpressaoDocumento.situacaoProcessamentoDocumento = Model.RPT.SituacaoProcessamentoDocumento.ObtidoSucesso;
                    Model.Arquivo.TipoPapelImpressora tipoPapelImpressora = null;

                    retorno.retornoImpressaoDocumento.Add(retornoImpressaoDocumento);

                    // Stays null unless a custom paper form is registered below. Non-null later
                    // means the printer's former default paper must be registered back after
                    // export.
                    System.Drawing.Printing.PaperSize papeltemp = null;

                    try
                    {
                        // The lookup key is the specific upload id when it is non-zero; otherwise
                        // it is the report id.
                        Logger.Logger.debug(this.ToString(), "Buscando relatório", "Código = " + rpt.idRelatorioUpload.ToString());
                        //RELATORIO_UPLOAD
                        if (!rpt.idRelatorioUpload.Equals(0))
                        {
                            // A non-zero idRelatorioUpload asks for that exact stored version of
                            // the template file.
                            relatorioUpload = daoRPTUpload.get(rpt.idRelatorioUpload);
                        }
                        else
                        {
                            // An idRelatorioUpload of 0 means "latest version" of report
                            // idRelatorio.
                            relatorioUpload = daoRPTUpload.buscaUltimaVersao(rpt.idRelatorio);
                        }

                        // A missing template sets only the overall message and status; the
                        // per-document entry stays marked ObtidoSucesso.
                        if (relatorioUpload == null)
                        {
                            if (!rpt.idRelatorioUpload.Equals(0))
                            {
                                retorno.mensagemResposta = $"Relatório de IDUpload {rpt.idRelatorioUpload} não encontrado.";
                            }
                            else
                            {
                                retorno.mensagemResposta = $"Relatório de ID {rpt.idRelatorio} não encontrado.";
                            }
                            // The document-level Error value is cast to the request-level enum by
                            // its underlying integer. The same cast appears in every error branch
                            // below.
                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            return retorno;
                        }

                        /* Busca o relatório pelo id da versão encontrada/informada */
                        Model.Arquivo.Relatorio relatorio = daoRPT.get(relatorioUpload.idRelatorio_id);

                        // The paper type is optional on the report; without one, the printer's
                        // default paper is used further down.
                        if (relatorio.tipoPapelImpressora_id != null)
                        {
                            tipoPapelImpressora = daoTipoPapelImpressora.get(relatorio.tipoPapelImpressora_id);
                        }

                        //preparar o retorno
                        retornoImpressaoDocumento.nomeArquivoRPT = relatorio.nomeRelatorio;

                        try
                        {
                            // Creating the engine object is guarded on its own, so a missing or
                            // broken Crystal runtime is reported with its own message.
                            cryRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao carregar objeto crystal report", "");
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao carregar objeto crystal report";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao carregar objeto crystal report" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }
                        try
                        {
                            //definir o caminho temporario ja com o nome do arquivo para
                            //gerar o arquivo no tipo informado no paramentro e com o 
                            //nome do arquivo fornecido pelo sistema
                            string nomeArquivoGerado = (System.IO.Path.GetFileNameWithoutExtension(rpt.nomeArquivoPDF)) + string.Format("_{0}{1}", DateTime.Now.ToString("ssfff"), System.IO.Path.GetExtension(rpt.nomeArquivoPDF));
                            // Example: nomeArquivoPDF "nota.pdf" at 14:05:07.123 gives
                            // "nota_07123.pdf", with seconds and milliseconds ("ssfff") as the
                            // suffix. The file on disk always gets this suffixed name, but when
                            // nomeArquivoPDF is set the caller is told the unsuffixed name.
                            string nomeArquivoTemporario;
                            
                            // Only when no file name is supplied does the response carry the
                            // suffixed name.
                            if (string.IsNullOrEmpty(rpt.nomeArquivoPDF))
                            {
                                retornoImpressaoDocumento.nomeArquivoGerado = nomeArquivoGerado;
                            }
                            else
                            {
                                retornoImpressaoDocumento.nomeArquivoGerado = rpt.nomeArquivoPDF;
                            }
                            // From here on caminhoPastaImpressao holds the full path of the
                            // exported file, not the folder; the export and the File.ReadAllBytes
                            // call below both rely on that. It is rebuilt from caminhoPasta for
                            // each RPT of the request.
                            caminhoPastaImpressao = System.IO.Path.Combine(caminhoPasta, "Impressao", nomeArquivoGerado);
                            // Clears any leftover file with the same name before the export writes
                            // there.
                            Util.Arquivo.TryDeleteFile(caminhoPastaImpressao);

                            //nome do arquivo do que é carregado na memoria do crystal
                            nomeArquivoTemporario = (System.IO.Path.GetFileNameWithoutExtension(relatorio.nomeRelatorio.ToUpper())) + DateTime.Now.ToString("ssfff") + System.IO.Path.GetExtension(relatorio.nomeRelatorio);
                            // Like the export path, caminhoPastaRPT becomes a file path here.
                            caminhoPastaRPT = System.IO.Path.Combine(caminhoPasta, "Impressao", "RPT", nomeArquivoTemporario);

                            // The stored template bytes are written to disk because
                            // ReportDocument.Load takes a file path. For example, nomeRelatorio
                            // "Vendas.rpt" becomes "VENDAS07123.rpt" under Impressao/RPT.
                            Util.Arquivo.gravarArquivo(caminhoPastaRPT, relatorioUpload.conteudoArquivo);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao definir caminho arquivo temporario", "");
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao definir caminho arquivo temporario";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao definir caminho arquivo temporario" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }
                        try
                        {
                            // Loads the copy just written. The report's stored connection info is
                            // replaced later by SetOdbcConnection.
                            cryRpt.Load(caminhoPastaRPT);
                        }
                        catch (Exception ex)
                        {
                            // Diagnostic text from the first data source. The password is never
                            // logged, only masked, and the empty catch covers reports whose
                            // connection list cannot be read, such as one that failed to load.
                            string connectionInfos = "";
                            try
                            {
                                connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                         cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                         cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                         cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                         cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                         );
                            }
                            catch
                            {
                            }

                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao carregar o RPT", connectionInfos);
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao carregar o RPT";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao carregar o RPT" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }

                        try
                        {
                            // A connection counts as usable only if it names a server, a database
                            // and a user; the password and port may be empty.
                            bool temConexao = true;
                            if (rpt.conexaoBancoDados != null)
                            {
                                if (string.IsNullOrEmpty(rpt.conexaoBancoDados.servidor) || string.IsNullOrEmpty(rpt.conexaoBancoDados.banco) || string.IsNullOrEmpty(rpt.conexaoBancoDados.usuario))
                                {
                                    temConexao = false;
                                }
                            }
                            else
                            {
                                temConexao = false;
                            }

                            if (!temConexao)
                            {
                                // Falls back to the application's own database. It overwrites all
                                // five fields on the caller's `rpt` object, so the request leaves
                                // this method changed.
                                if (rpt.conexaoBancoDados == null) rpt.conexaoBancoDados = new Model.RPT.ConexaoBancoDados();
                                // The "Context" connection string is parsed into host, port,
                                // database, user and password. A missing entry throws, and that
                                // lands in the ODBC error branch below.
                                Util.Connection con = Util.ConnectionString.BuscaDados(ConfigurationManager.ConnectionStrings["Context"].ToString());
                                rpt.conexaoBancoDados.servidor = con.Host;
                                rpt.conexaoBancoDados.porta = con.Port.ToString();
                                rpt.conexaoBancoDados.banco = con.Database;
                                rpt.conexaoBancoDados.usuario = con.Username;
                                rpt.conexaoBancoDados.senha = con.Password;
                            }

                            // The port here is always filled when the fallback was used, so that
                            // path always takes the "Driver={...};Server=...;Port=...;" form.
                            SetOdbcConnection(cryRpt, rpt.conexaoBancoDados);
                        }
                        catch (Exception ex)
                        {
                            string connectionInfos = "";
                            try
                            {
                                connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                         cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                         cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                         cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                         cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                         );
                            }
                            catch
                            {
                            }

                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao configurar a conexão ODBC", connectionInfos);
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao configurar a conexão ODBC";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao configurar a conexão ODBC" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }

                        // Holds the name and value of the last parameter attempted, so an error
                        // message names the parameter that failed.
                        string connectionInfosParam = "";
                        try
                        {
                            // First pass sets parameters by name. Any exception, including
                            // ToString on a null name or value, abandons this pass and moves to
                            // the positional retry.
                            foreach (Model.RPT.Parametro parametro in rpt.parametros)
                            {
                                connectionInfosParam = String.Format("(Nome: {0}, Valor: {1})",
                                         parametro.nome.ToString(),
                                         parametro.valor.ToString()
                                         );

                                cryRpt.SetParameterValue(parametro.nome, parametro.valor);
                            }
                        }
                        catch (Exception)
                        {
                            try
                            {
                                // Second pass starts over from the first parameter and sets them
                                // by position. It assumes the list order matches the order of the
                                // report's parameters.
                                int i = 0;

                                foreach (Model.RPT.Parametro parametro in rpt.parametros)
                                {
                                    connectionInfosParam = String.Format("(Nome: {0}, Valor: {1})",
                                         parametro.nome.ToString(),
                                         parametro.valor.ToString()
                                         );

                                    // Example: with parameters [dataIni, dataFim], the values go
                                    // to report parameters 0 and 1, whatever the names in the list
                                    // say.
                                    cryRpt.SetParameterValue(i, parametro.valor);

                                    i++;
                                }
                            }
                            catch (Exception ex)
                            {
                                string connectionInfos = "";
                                try
                                {
                                    connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                             cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                             cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                             cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                             cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                             );
                                }
                                catch
                                {
                                }

                                Logger.Logger.error(this.ToString(), ex);
                                // Only a failure of the positional pass is reported; a failure of
                                // the name pass alone is silent.
                                Logger.Logger.error(this.ToString(), "Erro ao configurar os parâmetros no RPT " + connectionInfosParam, connectionInfos);
                                retornoImpressaoDocumento.mensagemResposta = "Erro ao configurar os parâmetros no RPT " + connectionInfosParam;
                                retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                                retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                                retorno.mensagemResposta = String.Format("Erro ao configurar os parâmetros no RPT {0}" +
                                           " - Message: {1};\r\n" +
                                           " InnerException: {2};\r\n" +
                                           " StackTrace: {3};",
                                           connectionInfosParam,
                                           mensagem,
                                           innerException,
                                           stackTrace);

                                return retorno;
                            }
                        }

                        // A fresh PrintDocument reflects the machine's default printer. Its paper
                        // list and default page settings feed the Crystal print options below.
                        using (PrintDocument printDocument = new PrintDocument())
                        {
                            try
                            {
                                // Becomes true once a Crystal paper size has been set from a
                                // matching printer form.
                                bool libera = false;

                                if (tipoPapelImpressora != null)
                                {
                                    // Only paper types flagged customizado == 1 are looked up by
                                    // name. Other paper types fall through to the printer's
                                    // default size.
                                    if (tipoPapelImpressora.customizado == 1)
                                    {
                                        int i = 0;
                                        i = 0;
                                        // Looks for a printer form whose PaperName equals the
                                        // paper type's name exactly. An exception on one entry is
                                        // swallowed and the scan moves to the next.
                                        while (i < printDocument.PrinterSettings.PaperSizes.Count)
                                        {
                                            int rawKindBySize = 0;

                                            try
                                            {
                                                //procura o tamanho do papel
                                                if (printDocument.PrinterSettings.PaperSizes[i].PaperName == tipoPapelImpressora.nome)
                                                {
                                                    //busca o valor internal
                                                    rawKindBySize = Convert.ToInt32(printDocument.PrinterSettings.PaperSizes[i]
                                                                                                 .GetType()
                                                                                                 .GetField("kind", System.Reflection.BindingFlags.Instance |
                                                                                                                   System.Reflection.BindingFlags.NonPublic)
                                                                                                 .GetValue(printDocument.PrinterSettings.PaperSizes[i]));
                                                    // The value read through reflection from PaperSize's
                                                    // non-public "kind" field is cast straight to
                                                    // Crystal's PaperSize enum by its integer value.
                                                    cryRpt.PrintOptions.PaperSize =(CrystalDecisions.Shared.PaperSize) rawKindBySize;

                                                    libera = true;
                                                    break;
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            i++;
                                        }
                                        // When the name is not found yet, the default paper is
                                        // saved in papeltemp and the form is registered with the
                                        // stored width and height, after which the lookup is
                                        // repeated. A name still not found falls through to the
                                        // printer's default size.
                                        if (!libera)
                                        {
                                            //adiciona um tamanho novo baseado no valor default
                                            papeltemp = printDocument.PrinterSettings.DefaultPageSettings.PaperSize;
                                            // Registers a form with the stored name, width and
                                            // height on the current printer, with valorDefault
                                            // false. The printer's default paper was saved just
                                            // before, so it can be put back after export.
                                            addCustomPaperSize(printDocument.PrinterSettings.PrinterName, tipoPapelImpressora.nome, (float)tipoPapelImpressora.largura, (float)tipoPapelImpressora.altura, false);

                                            //procura o tamanho do papel
                                            i = 0;
                                            // Same exact-name scan as above, run once more after
                                            // the registration.
                                            while (i < printDocument.PrinterSettings.PaperSizes.Count)
                                            {
                                                int rawKindBySize = 0;

                                                try
                                                {
                                                    if (printDocument.PrinterSettings.PaperSizes[i].PaperName == tipoPapelImpressora.nome)
                                                    {
                                                        //busca o valor internal
                                                        rawKindBySize = Convert.ToInt32(printDocument.PrinterSettings.PaperSizes[i]
                                                                                                     .GetType()
                                                                                                     .GetField("kind", System.Reflection.BindingFlags.Instance |
                                                                                                                       System.Reflection.BindingFlags.NonPublic)
                                                                                                     .GetValue(printDocument.PrinterSettings.PaperSizes[i]));
                                                        cryRpt.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)rawKindBySize;
                                                        libera = true;
                                                        break;
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                i++;
                                            }
                                        }
                                    }
                                }

                                // Without a match, the printer's default paper is used through its
                                // RawKind. A failure here is ignored and leaves the template's own
                                // size.
                                if (!libera)
                                {
                                    try
                                    {
                                        cryRpt.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)printDocument.PrinterSettings.DefaultPageSettings.PaperSize.RawKind;
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }

                                // orientacao is nullable. A null or non-positive value compares
                                // false here and selects DefaultPaperOrientation; a positive one
                                // is cast to Crystal's enum by value.
                                if (relatorio.orientacao > 0)
                                {
                                    cryRpt.PrintOptions.PaperOrientation = (CrystalDecisions.Shared.PaperOrientation)relatorio.orientacao.Value;
                                }
                                else
                                {
                                    cryRpt.PrintOptions.PaperOrientation = (CrystalDecisions.Shared.PaperOrientation)CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
                                }
                                try
                                {
                                    // The report is tied to the default printer's name. A failure
                                    // is ignored and leaves the template's printer.
                                    cryRpt.PrintOptions.PrinterName = printDocument.PrinterSettings.PrinterName;
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            catch (Exception ex)
                            {
                                // Unlike the other stages, a paper or orientation failure does not
                                // end the request. It is only logged, a reset to default
                                // orientation and size is attempted, and processing goes on to
                                // export.
                                string connectionInfos = "";
                                try
                                {
                                    connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                             cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                             cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                             cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                             cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                             );
                                }
                                catch
                                {
                                }

                                Logger.Logger.error(this.ToString(), ex);
                                Logger.Logger.error(this.ToString(), "Erro ao trocar a orientação do papel ou tipo papel não definido", connectionInfos);
                                try
                                {
                                    // If even the defaults cannot be applied, the log says a
                                    // Windows default printer must be set and records the printer
                                    // name.
                                    cryRpt.PrintOptions.PaperOrientation = (CrystalDecisions.Shared.PaperOrientation)CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
                                    cryRpt.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)printDocument.PrinterSettings.DefaultPageSettings.PaperSize.RawKind;
                                }
                                catch (Exception ex2)
                                {
                                    Logger.Logger.error(this.ToString(), ex2);
                                    Logger.Logger.error(this.ToString(), "Uma Impressora default deve ser definida nas impressoras do windows", connectionInfos);
                                    if (printDocument != null && printDocument.PrinterSettings != null)
                                    {
                                        Logger.Logger.debug(this.ToString(), printDocument.PrinterSettings.PrintFileName, printDocument.PrinterSettings.PrinterName);
                                    }
                                }
                            }
                        }

                        try
                        {
                            // TEXTO exports character-separated text; every other type exports
                            // PDF. Both write to the file path now held in caminhoPastaImpressao.
                            if (rpt.tipoArquivo == Model.RPT.tipoGeracao.TEXTO)
                            {
                                // CRLF is used as the field separator, so each field is written on
                                // its own line.
                                var delimitador = "\r\n";

                                ExportOptions CrExportOptions;
                                CharacterSeparatedValuesFormatOptions CrFormatTypeOptions = new CharacterSeparatedValuesFormatOptions();
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();

                                CrExportOptions = new ExportOptions();
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.CharacterSeparatedValues;

                                // An empty Delimiter means fields are not wrapped in quote
                                // characters.
                                CrFormatTypeOptions.Delimiter = "";
                                CrFormatTypeOptions.SeparatorText = delimitador;
                                CrFormatTypeOptions.ExportMode = CsvExportMode.Standard;
                                // Report and group sections are exported in isolated mode, as set
                                // by Crystal's CsvExportSectionsOption.ExportIsolated.
                                CrFormatTypeOptions.ReportSectionsOption = CsvExportSectionsOption.ExportIsolated;
                                CrFormatTypeOptions.GroupSectionsOption = CsvExportSectionsOption.ExportIsolated;

                                CrExportOptions.ExportFormatOptions = CrFormatTypeOptions;

                                // Path.Combine with a single element returns that path unchanged.
                                CrDiskFileDestinationOptions.DiskFileName = System.IO.Path.Combine(new string[] { caminhoPastaImpressao });
                                CrExportOptions.ExportDestinationOptions = CrDiskFileDestinationOptions;
                                
                                cryRpt.Export(CrExportOptions);
                            }
                            else
                            {
                                // The PDF goes to the same file path as the text export, so the
                                // read-back below works for both.
                                cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, System.IO.Path.Combine(new string[] { caminhoPastaImpressao }));
                            }
                            try
                            {
                                // Row count of the exported data. If the retry in the catch throws
                                // too, the error reaches the export handler below and is reported
                                // as an export error.
                                retornoImpressaoDocumento.quantidadeRegistro = cryRpt.Rows.Count;
                            }
                            catch (Exception ex)
                            {
                                retornoImpressaoDocumento.quantidadeRegistro = cryRpt.Rows.Count;
                            }
                        }
                        catch (Exception ex)
                        {
                            string connectionInfos = "";
                            try
                            {
                                connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                         cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                         cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                         cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                         cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                         );
                            }
                            catch
                            {
                            }

                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao exportar Arquivo", connectionInfos);
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao exportar Arquivo";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao exportar Arquivo" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }

                        try
                        {
                            //pegar o comando que está sendo feito pelo Crystal Reports
                            GroupPath groupPath = new GroupPath();
                            string selectCommand = String.Empty;
                            // Asks the report engine for the SQL it generated for the whole report
                            // (an empty GroupPath) and returns it to the caller as `query`.
                            cryRpt.ReportClientDocument.RowsetController.GetSQLStatement(groupPath, out selectCommand);

                            // When a custom form was registered, the saved default paper is
                            // registered back as the default printer's default form, with its own
                            // width and height.
                            if (papeltemp != null)
                            {
                                // Re-registers the saved paper as the default printer's default
                                // form, passing valorDefault true. PaperSize width and height are
                                // integers in hundredths of an inch, for example 850 by 1100 for
                                // Letter, and are passed on as floats.
                                addCustomPaperSize(papeltemp.PaperName, float.Parse(papeltemp.Width.ToString()), float.Parse(papeltemp.Height.ToString()), true);
                            }

                            // caminhoPastaImpressao is the exported file's full path here, not the
                            // folder.
                            byte[] b = File.ReadAllBytes(caminhoPastaImpressao);

                            // A null retornarArquivo counts as true; only an explicit false leaves
                            // arquivoGerado unset.
                            if (!solicitacaoImpressao.retornarArquivo.HasValue || solicitacaoImpressao.retornarArquivo.Value)
                            {
                                retornoImpressaoDocumento.arquivoGerado = b;
                            }

                            // The Base64 copy is filled every time, even when raw bytes are
                            // withheld.
                            retornoImpressaoDocumento.arquivoGeradoHTML = Convert.ToBase64String(b); 
                            
                            retornoImpressaoDocumento.query = selectCommand;

                            // Set after each successful document, so a request that completes gets
                            // this message as its final text.
                            if (retorno.situacaoProcessamentoDocumentos == Model.RPT.SituacaoProcessamento.ObtidoSucesso)
                            {
                                retorno.mensagemResposta = "Arquivo(s) gerado(s) com sucesso";
                            }
                        }
                        catch (Exception ex)
                        {
                            string connectionInfos = "";
                            try
                            {
                                connectionInfos = String.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                         cryRpt.DataSourceConnections[0].ServerName == null ? " " : cryRpt.DataSourceConnections[0].ServerName,
                                         cryRpt.DataSourceConnections[0].UserID == null ? " " : cryRpt.DataSourceConnections[0].UserID,
                                         cryRpt.DataSourceConnections[0].Password == null ? " " : "******",
                                         cryRpt.DataSourceConnections[0].DatabaseName == null ? " " : cryRpt.DataSourceConnections[0].DatabaseName
                                         );
                            }
                            catch
                            {
                            }

                            Logger.Logger.error(this.ToString(), ex);
                            Logger.Logger.error(this.ToString(), "Erro ao ler arquivo exportado", connectionInfos);
                            retornoImpressaoDocumento.mensagemResposta = "Erro ao ler arquivo exportado";
                            retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                            string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                            string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                            retorno.mensagemResposta = String.Format("Erro ao ler arquivo exportado" +
                                           " - Message: {0};\r\n" +
                                           " InnerException: {1};\r\n" +
                                           " StackTrace: {2};",
                                           mensagem,
                                           innerException,
                                           stackTrace);

                            return retorno;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches whatever the staged handlers do not, for example a template
                        // whose report row or paper type lookup returns null. Only here is the raw
                        // exception message used as the document's own message.
                        Logger.Logger.error(this.ToString(), ex);
                        retornoImpressaoDocumento.mensagemResposta = ex.Message.ToString();
                        retornoImpressaoDocumento.situacaoProcessamentoDocumento = (Model.RPT.SituacaoProcessamentoDocumento)Model.RPT.SituacaoProcessamentoDocumento.Error;

                        string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                        string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                        retorno.situacaoProcessamentoDocumentos = (Model.RPT.SituacaoProcessamento)Model.RPT.SituacaoProcessamentoDocumento.Error;
                        retorno.mensagemResposta = String.Format("Message: {0};\r\n" +
                                       " InnerException: {1};\r\n" +
                                       " StackTrace: {2};",
                                       mensagem,
                                       innerException,
                                       stackTrace);

                        return retorno;
                    }
                    finally
                    {
                        // Runs after every entry, on success and on each early return. It closes
                        // and disposes the engine object and swallows errors so cleanup cannot
                        // hide the result.
                        try
                        {
                            if (cryRpt != null)
                            {
                                cryRpt.Close();
                                cryRpt.Dispose();
                            }
                        }
                        catch { }
                        try
                        {
                            // Deletes the whole GUID folder, including the temp .rpt and the
                            // exported file, once the bytes are already in memory. Errors are
                            // ignored.
                            Util.Arquivo.excluirDiretorio(caminhoPasta);
                        }
                        catch (Exception ex) { }
                    }
                }
            }
            // Reached only when every entry succeeded or the list was empty; an empty list yields
            // success with no documents.
            return retorno;
        }
        /// <summary>
        /// Pass-through that registers a paper form on the machine's default printer; valorDefault
        /// is forwarded unchanged.
        /// </summary>
        private void addCustomPaperSize(string paperName, float width, float height, bool valorDefault)
        {
            MJMCustomPrintForm.MJMCustomPrintForm.AddCustomPaperSizeToDefaultPrinter(paperName, width, height, valorDefault);
        }

        /// <summary>
        /// Pass-through that registers a paper form on the named printer.
        /// </summary>
        private void addCustomPaperSize(string printerName, string paperName, float width, float height, bool valorDefault)
        {
            MJMCustomPrintForm.MJMCustomPrintForm.AddCustomPaperSize(printerName, paperName, width, height, valorDefault);
        }

        /// <summary>
        /// Writes a single PDF at `caminhoNovoArquivoPDF` that contains every page of every source,
        /// in sort order. FileMode.Create overwrites an existing file at that path.
        /// </summary>
        public void Merge(string caminhoNovoArquivoPDF, List<Model.Arquivo.ArquivoBinario> arquivosOrigem, bool pOrderTipoInclusao = false)
        {
            using (var fs = new FileStream(caminhoNovoArquivoPDF, FileMode.Create))
            {
                var document = new Document();
                // PdfCopy is attached to the document and stream before Open, so every page copied
                // later goes straight to the output file.
                var pdfCopy = new PdfCopy(document, fs);
                document.Open();
                List<Model.Arquivo.ArquivoBinario> lstArquivoBinario;

                if (pOrderTipoInclusao)
                {
                    // With pOrderTipoInclusao, sources are ordered only by tipoinclusao. OrderBy
                    // is stable, so equal keys keep their input order.
                    lstArquivoBinario = arquivosOrigem.OrderBy(x => x.tipoinclusao).ToList();
                }
                else
                {
                    // Otherwise the order is lexicographic over grupo, empresa, filial, unidade,
                    // diferenciadorNumero, serie and numeroSequencia. Two files differing only in
                    // numeroSequencia are ordered by it; equal keys keep their input order.
                    lstArquivoBinario = arquivosOrigem.OrderBy(x => x.grupo)
                                                      .ThenBy(x => x.empresa)
                                                      .ThenBy(x => x.filial)
                                                      .ThenBy(x => x.unidade)
                                                      .ThenBy(x => x.diferenciadorNumero)
                                                      .ThenBy(x => x.serie)
                                                      .ThenBy(x => x.numeroSequencia)
                                                      .ToList();

                }

                foreach (var arquivoBinario in lstArquivoBinario)
                {
                    // Each source's bytes are parsed and all of its pages appended. The reader is
                    // closed right after, so only one source is held open at a time.
                    var reader = new PdfReader(arquivoBinario.conteudoArquivo);
                    pdfCopy.AddDocument(reader);
                    reader.Close();
                    reader.Dispose();
                }

                if (document != null)
                {
                    // Closing the document finishes the PDF and flushes it to the file stream,
                    // before the using block disposes that stream.
                    document.Close();
                    document.Dispose();
                }
            }
        }

        /// <summary>
        /// Walks the report's connection infos through the Report Application Server API, and for
        /// each one reads the "Database DLL" attribute. If the first table is a Command object, it
        /// builds text holding its SQL.
        /// </summary>
        private void teste(ReportDocument pReport)
        {
            // The count is read once; each iteration then fetches the connection list again and
            // reads entry i.
            int conexoesTotal = pReport.ReportClientDocument.DatabaseController.GetConnectionInfos(null).Count;

            for (int i = 0; i <= conexoesTotal - 1; i++)
            {
                // Database name for dlls 
                var auxTeste = pReport.ReportClientDocument.DatabaseController.GetConnectionInfos(null)[i].Attributes["Database DLL"].ToString();

                // The check looks at table 0 every time, whatever the connection index.
                if (pReport.ReportClientDocument.Database.Tables[0].Name == "Command")
                {
                    ISCRTable tabela = pReport.ReportClientDocument.DatabaseController.Database.Tables[0];

                    // A Command table's SQL is reached through dynamic, so a table type without
                    // CommandText throws at run time.
                    string mensagemComando = "Report is using Command Object: \n" + ((dynamic)tabela).CommandText.ToString();
                }
            }
        }

        /// <summary>
        /// Debug-only logging of the SQL text stored in the report's Command tables, tagged with
        /// the report id and name.
        /// </summary>
        private void GravarLogDebugReportGetCommandText(CrystalDecisions.CrystalReports.Engine.ReportDocument pReport, string pNomeRelatorio, long pIdRelatorio, List<Model.RPT.Parametro> pParametros)
        {
            // Returns at once unless the logger is in debug mode, so nothing is read from the
            // report otherwise.
            if (Logger.Logger.isDebug)
            {
                try
                {
                    // Only a loaded report is inspected; any error reading its tables is logged
                    // rather than thrown.
                    if (pReport.IsLoaded)
                    {
                        // Only Command tables are kept; plain database tables have no custom SQL
                        // text and are skipped.
                        var tables = pReport.ReportClientDocument.DatabaseController.Database.Tables.OfType<CommandTable>().Select(cmdTbl => cmdTbl.CommandText)
                                 .ToList();

                        List<string> selectCommands = tables.ToList();
                        foreach (string s in selectCommands)
                        {
                            // Parameter markers are simplified before logging: "{?idEmpresa}"
                            // becomes "{idEmpresa}".
                            var query = s.Replace("{?", "{");
                            Logger.Logger.debug(this.ToString(), "QUERY Relatório: " + query, "ImprimirRelatorio", null, null,
                                  null, null, null, null, null, pIdRelatorio, pNomeRelatorio, null, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
            }
        }
    }
}
