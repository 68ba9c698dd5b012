/*
 * Produces an export file by running the latest uploaded version of the report linked to the
 * export document, and returns it as an ArquivoExportacao carrying a stream, an empty-file flag
 * and an error flag with a message. gerarArquivo2 and regerarArquivo2 send the request through the
 * WebRPT web-service client as a SolicImp; gerarArquivo and regerarArquivo build a Model.RPT
 * request and pass it to BLL.RPT.Imprimir. Each method opens one transaction for its repository
 * reads. When geraEdi is 1, each method creates or reuses a lot whose key is copied into the
 * result, and the lot is set up before parameter values are assigned because its sequence feeds
 * that step. Exceptions in the main body are turned into an error result: the transaction is
 * rolled back, a lot created by the call is deleted, and the lot key on the result is cleared.
 */
using BLL.WebRPT;
using DAL;
using Model;
using Model.Arquivo;
using Model.RPT;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logger;
using Util;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// The class holds no fields, so nothing carries over between calls; each call builds its own
    /// transaction, repositories and lot. All four methods lean on atribuiValorParametros or
    /// atribuiValorParametrosRegeracao to build the result object, and pass ToString as the
    /// logger's source name.
    /// </summary>
    public class RPT : Exportacao
    {
        /// <summary>
        /// Runs the export for one exportacaoDocumentoHorario through the WebRPT service. When
        /// ishorarioNaoExecutado is true, no lot is created and no report is run: the result is an
        /// empty, error-free record and the transaction is committed. Otherwise the result holds
        /// the generated bytes, or erro true with a message in erroImportacao. datahora only
        /// reaches the parameter step, while nomeArquivo names the output, the lot and the result.
        /// </summary>
        public ArquivoExportacao gerarArquivo2(ExportacaoDocumento exportacaoDocumento, ExportacaoDocumentoHorario exportacaoDocumentoHorario, string nomeArquivo, Boolean ishorarioNaoExecutado, DateTime? datahora)
        {
            // Placeholder so the catch blocks have an object to fill even when the failure comes
            // early; on the normal path it is replaced by the object returned from
            // atribuiValorParametros.
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            Logger.Logger.debug(ToString(), "inicio da Geração do RPT", null);

            // One transaction is shared by the report, upload and parameter repositories below;
            // the success paths commit it and the catch blocks roll it back.
            ITransacao transacao = new Transacao().begin();
            // Stays null until a lot is created, which the outer catch uses to tell whether there
            // is anything to delete.
            DAL.Repositorio.LoteExportacaoEdi loteExportacaoEdiRep = null;
            Model.LoteExportacaoEdi loteExportacaoEdi = new Model.LoteExportacaoEdi();
            // Sequence 0 is what atribuiValorParametros receives when no lot is created, for
            // example when geraEdi is not 1 or ishorarioNaoExecutado is true.
            loteExportacaoEdi.sequencia = 0;
            try
            {
                DAL.Repositorio.Arquivo.RelatorioUpload relatorioUploadRep = new DAL.Repositorio.Arquivo.RelatorioUpload(transacao);
                DAL.Repositorio.Arquivo.Relatorio relatorioRep = new DAL.Repositorio.Arquivo.Relatorio(transacao);

                // Parameter values configured for this exportacaoDocumentoHorario, read by its id
                // inside the transaction.
                List<ExportacaoDocumentoHorarioParametro> exportacaoDocumentoHorarioParametroList = new DAL.Repositorio.ExportacaoDocumentoHorarioParametro(transacao).parametrosHorarios(exportacaoDocumentoHorario.id);

                Logger.Logger.debug(ToString(), "Buscando relatório", "Código = " + exportacaoDocumento.idRelatorio_id);
                // idRelatorio_id is nullable and .Value throws when the document has none; that
                // happens before any lot exists, so the outer catch logs it and skips the
                // deletion.
                Model.Arquivo.Relatorio relatorio = relatorioRep.get(exportacaoDocumento.idRelatorio_id.Value);
                // The run uses the latest uploaded version of the report; its bytes are sent to
                // the service and its ids are stored on the result.
                Model.Arquivo.RelatorioUpload relatorioUpload = relatorioUploadRep.buscaUltimaVersao(exportacaoDocumento.idRelatorio_id.Value);

                var webRPT = new BLL.WebRPT.WebRPT();
                // The service address is the URLWEBRPT parameter with WebRPT.asmx appended by
                // plain concatenation, so the stored value needs a trailing slash or the file name
                // is glued to its last segment; UriBuilder throws on a malformed value, which the
                // outer catch reports.
                var builder = new UriBuilder(Logger.Logger.buscaParametro("URLWEBRPT") + "WebRPT.asmx");
                webRPT.Url = builder.Uri.AbsoluteUri;
                // For an .asmx client of this kind Timeout is counted in milliseconds, so 600000
                // allows ten minutes for the report call.
                webRPT.Timeout = 600000;

                Logger.Logger.debug(ToString(), "Gerando relatório", "URL WebRpt = " + webRPT.Url);
                Logger.Logger.debug(ToString(), "Gerando relatório", "RPT = " + relatorio.nomeRelatorio + "Versão = " + relatorioUpload.id);

                // A name ending in .pdf, in any case such as 'Nota.PDF', is kept as is; anything
                // else becomes the bare name plus .txt: 'saida.csv' gives 'saida.txt', and 'saida'
                // with no extension also gives 'saida.txt'. GetFileNameWithoutExtension also drops
                // any folder part. A null nomeArquivo makes GetExtension return null and ToUpper
                // throw, which ends in the outer catch.
                String nomePDF = nomeArquivo;
                if (Path.GetExtension(nomeArquivo).ToUpper() != ".PDF")
                {
                    nomePDF = Path.GetFileNameWithoutExtension(nomeArquivo) + ".txt";
                }

                // A lot is recorded only when geraEdi is 1 and ishorarioNaoExecutado is false. The
                // same test guards copying the lot key into the result and deleting the lot on
                // failure, with an added null check in the outer catch, so these places must stay
                // in step.
                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    // This repository is built without the transaction handed to the other
                    // repositories; the failure paths remove the lot with an explicit Deletar in
                    // addition to rolling back.
                    loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                    loteExportacaoEdi.grupo = exportacaoDocumento.grupo;
                    loteExportacaoEdi.empresa = exportacaoDocumento.empresa;
                    // The sequence is requested for grupo and empresa before the insert and
                    // becomes part of the lot key; the same number is passed to the parameter step
                    // and stored as idLoteExportacaoEDI.
                    loteExportacaoEdi.sequencia = loteExportacaoEdiRep.Sequence(exportacaoDocumento.grupo, exportacaoDocumento.empresa);
                    loteExportacaoEdi.filial = exportacaoDocumento.filial;
                    loteExportacaoEdi.unidade = exportacaoDocumento.unidade;
                    loteExportacaoEdi.dtInc = DateTime.Now;
                    // When the document has no inclusion user, user 1 is recorded on the lot.
                    loteExportacaoEdi.usuarioInclusao = !exportacaoDocumento.usuarioInclusao.HasValue ? 1 : exportacaoDocumento.usuarioInclusao.Value;
                    loteExportacaoEdi.nomeArquivo = nomeArquivo;
                    loteExportacaoEdi.origem = 3; //Exportação gerada em Lote
                    loteExportacaoEdi.tipoArquivo = exportacaoDocumento.tipoArquivo;
                    loteExportacaoEdi.tipoGeracao = 1; //Importação automatica
                    loteExportacaoEdi.situacao = 1;
                    loteExportacaoEdiRep.Inserir(loteExportacaoEdi);
                }

                // The lot sequence goes in here, so the lot must exist before this call; the
                // returned object replaces the placeholder and is the one whose
                // RPTValoresParametros feeds the request.
                arquivoExportacao = atribuiValorParametros(exportacaoDocumento, exportacaoDocumentoHorario, exportacaoDocumentoHorarioParametroList, nomeArquivo, loteExportacaoEdi.sequencia, datahora);

                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    // The result's lot key mirrors the inserted record: grupo and empresa come
                    // from the document, and the sequence is the one obtained above.
                    arquivoExportacao.grupoLoteExportacaoEDI = exportacaoDocumento.grupo;
                    arquivoExportacao.empresaLoteExportacaoEDI = exportacaoDocumento.empresa;
                    arquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
                }
                // The report ids come from the upload record, which ties the result to the exact
                // version that was run.
                arquivoExportacao.idRelatorio = relatorioUpload.idRelatorio_id;
                arquivoExportacao.idRelatorioUpload = relatorioUpload.id;
                // Only when ishorarioNaoExecutado is false is the service contacted; the else
                // branch returns an empty result without generating anything.
                if (!ishorarioNaoExecutado)
                {
                    ConexaoBD conexaoBD = new ConexaoBD();
                    // Connection details sent with the report: a non-empty alternative name takes
                    // priority over the application's own connection string.
                    if (!string.IsNullOrEmpty(exportacaoDocumento.odbcAlternAtivoNome))
                    {
                        // The alternative name is first looked up as an ODBC DSN; when it is
                        // found, host, port, database, user and password all come from it.
                        Util.Connection connection = Util.ODBC.findDSN(exportacaoDocumento.odbcAlternAtivoNome);
                        if (connection.Found)
                        {
                            conexaoBD.servidor = connection.Host;
                            conexaoBD.porta = connection.Port.ToString();
                            conexaoBD.banco = connection.Database;
                            conexaoBD.usuario = connection.Username;
                            conexaoBD.senha = connection.Password;
                        }
                        else
                        {
                            // When no DSN matches, the name itself is used as the server, and the
                            // port, database, user and password come from the document's
                            // alternative fields.
                            conexaoBD.servidor = exportacaoDocumento.odbcAlternAtivoNome;
                            conexaoBD.porta = exportacaoDocumento.odbcAlternAtivoPorta.ToString();
                            conexaoBD.banco = exportacaoDocumento.odbcAlternAtivoNomeDataBase;
                            conexaoBD.usuario = exportacaoDocumento.odbcAlternAtivoUsuario;
                            conexaoBD.senha = exportacaoDocumento.odbcAlternAtivoSenha;
                        }
                    }
                    else
                    {
                        // Without an alternative name, the details are parsed from the "Context"
                        // connection string in the configuration file; a missing entry makes the
                        // indexer return null and ToString throw, which the outer catch reports.
                        Util.Connection conProps = ConnectionString.BuscaDados(ConfigurationManager.ConnectionStrings["Context"].ToString());
                        conexaoBD.servidor = conProps.Host;
                        conexaoBD.porta = conProps.Port.ToString();
                        conexaoBD.banco = conProps.Database;
                        conexaoBD.usuario = conProps.Username;
                        conexaoBD.senha = conProps.Password;
                    }

                    // A single output item with the derived output name and the parameter values
                    // produced by RPTValoresParametros on the result object.
                    List<ImpItem> impItemList = new List<ImpItem>();
                    impItemList.Add(new ImpItem
                    {
                        nomePDF = nomePDF,
                        paramList = arquivoExportacao.RPTValoresParametros().ToArray()
                    });
                    List<Rpt> rptList = new List<Rpt>();
                    // A single report entry carrying the uploaded file bytes, the report name, the
                    // connection details and the single output item; the code below reads only the
                    // first returned item.
                    rptList.Add(new Rpt
                    {
                        nome = relatorio.nomeRelatorio,
                        arquivoRPT = relatorioUpload.conteudoArquivo,
                        caminhoRPT = relatorio.nomeRelatorio,
                        conexaoBD = conexaoBD,
                        impList = impItemList.ToArray()
                    });

                    SolicImp solicImp = new SolicImp();
                    solicImp.versao = "1.00";
                    solicImp.RPT = rptList.ToArray();

                    RetSolicImp resultado = null;
                    // This inner try catches only WebException. Any other exception, including the
                    // one thrown below for a non-zero status, goes to the outer catch.
                    try
                    {
                        resultado = webRPT.GerarPDF(solicImp);
                        // A non-zero situacaoProcessamento counts as failure, and the service's
                        // message becomes the exception text. The outer catch then reports
                        // 'Ocorreu um erro ao exportar o arquivo ' followed by that message.
                        if (resultado.situacaoProcessamento != 0)
                        {
                            throw new Exception(resultado.mensagemRespota);
                        }

                        // Only the first returned item is used; an empty retImpList makes First
                        // throw, which ends in the outer catch.
                        arquivoExportacao.arquivo = new MemoryStream(resultado.retImpList.First().arquivoGerado);
                        arquivoExportacao.nomeArquivo = nomeArquivo;
                        // arquivoVazio is true for a count of 0 or less and false otherwise:
                        // quantidadeRegistro 0 gives true, 12 gives false.
                        if (resultado.retImpList.First().quantidadeRegistro <= 0)
                        {
                            arquivoExportacao.arquivoVazio = true;
                        }
                        else
                        {
                            arquivoExportacao.arquivoVazio = false;
                        }
                        arquivoExportacao.erro = false;
                        // The commit comes after the stream and flags are set, so a failure while
                        // reading the response still leads to a rollback.
                        transacao.commit();
                    }
                    catch (System.Net.WebException webex)
                    {
                        // A connection failure puts the service URL in the message; other
                        // transport errors carry the exception's own message.
                        if (webex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            arquivoExportacao.erroImportacao = "Não foi possivel se conectar no Web Service " + webRPT.Url;
                            Logger.Logger.error(ToString(), arquivoExportacao.erroImportacao, webex.ToString());
                        }
                        else
                        {
                            Logger.Logger.error(ToString(), webex);
                            arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + webex.Message;
                        }
                        // This condition matches the one that created the lot, so the repository
                        // is set here.
                        if (exportacaoDocumento.geraEdi==1 && !ishorarioNaoExecutado)
                        {
                            loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                        }
                        transacao.rollback();
                        arquivoExportacao.erro = true;
                        arquivoExportacao.nomeArquivo = nomeArquivo;
                        // The lot key set earlier is cleared because the lot has been deleted;
                        // both error paths return null grupo, empresa and id.
                        arquivoExportacao.grupoLoteExportacaoEDI = null;
                        arquivoExportacao.empresaLoteExportacaoEDI = null;
                        arquivoExportacao.idLoteExportacaoEDI = null;
                    }
                }
                else
                {
                    // When ishorarioNaoExecutado is true, the result is marked empty with no error
                    // and no lot, and the transaction is committed.
                    arquivoExportacao.nomeArquivo = nomeArquivo;
                    arquivoExportacao.grupoLoteExportacaoEDI = null;
                    arquivoExportacao.empresaLoteExportacaoEDI = null;
                    arquivoExportacao.idLoteExportacaoEDI = null;
                    arquivoExportacao.erroImportacao = "";
                    arquivoExportacao.arquivoVazio = true;
                    arquivoExportacao.erro = false;
                    transacao.commit();
                }



            }
            catch (Exception ex)
            {
                // Every other failure lands here. The repository check skips the deletion when the
                // failure came before a lot was created, such as a missing report id or a failed
                // parameter read.
                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado && loteExportacaoEdiRep != null)
                {
                    loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                }
                Logger.Logger.error(ToString(), ex);
                transacao.rollback();
                arquivoExportacao.erro = true;
                arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + ex.Message;
                arquivoExportacao.nomeArquivo = nomeArquivo;
                arquivoExportacao.grupoLoteExportacaoEDI = null;
                arquivoExportacao.empresaLoteExportacaoEDI = null;
                arquivoExportacao.idLoteExportacaoEDI = null;
            }

            return arquivoExportacao;
        }

        /// <summary>
        /// Regenerates a file for a saved ExportacaoDocumentoDestinoHorarioStatus through the
        /// WebRPT service, using the parameter values and file name stored for that status. There
        /// is no ishorarioNaoExecutado flag here. When geraEdi is 1, the status's lot is reused if
        /// it has one, and a new lot is created otherwise.
        /// </summary>
        public ArquivoExportacao regerarArquivo2(ExportacaoDocumento exportacaoDocumento, Model.ExportacaoDocumentoDestinoHorarioStatus exportacaoDocumentoDestinoHorarioStatus)
        {
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            Logger.Logger.debug(ToString(), "inicio da Geração do RPT", null);

            ITransacao transacao = new Transacao().begin();
            DAL.Repositorio.LoteExportacaoEdi loteExportacaoEdiRep = null;
            Model.LoteExportacaoEdi loteExportacaoEdi = new Model.LoteExportacaoEdi();
            loteExportacaoEdi.sequencia = 0;
            try
            {
                DAL.Repositorio.Arquivo.RelatorioUpload relatorioUploadRep = new DAL.Repositorio.Arquivo.RelatorioUpload(transacao);
                DAL.Repositorio.Arquivo.Relatorio relatorioRep = new DAL.Repositorio.Arquivo.Relatorio(transacao);

                // Parameter values are read by the status id.
                List<ExportacaoDocumentoDestinoHorarioStatusParametro> exportacaoDocumentoDestinoHorarioStatusParametroList = new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus(transacao).buscaParametrosRegeracao(exportacaoDocumentoDestinoHorarioStatus.id);

                Logger.Logger.debug(ToString(), "Buscando relatório", "Código = " + exportacaoDocumento.idRelatorio_id);
                Model.Arquivo.Relatorio relatorio = relatorioRep.get(exportacaoDocumento.idRelatorio_id);
                Model.Arquivo.RelatorioUpload relatorioUpload = relatorioUploadRep.buscaUltimaVersao(exportacaoDocumento.idRelatorio_id.Value);

                var webRPT = new BLL.WebRPT.WebRPT();
                var builder = new UriBuilder(Logger.Logger.buscaParametro("URLWEBRPT") + "WebRPT.asmx");
                webRPT.Url = builder.Uri.AbsoluteUri;
                webRPT.Timeout = 600000;

                Logger.Logger.debug(ToString(), "Gerando relatório", "URL WebRpt = " + webRPT.Url);
                Logger.Logger.debug(ToString(), "Gerando relatório", "RPT = " + relatorio.nomeRelatorio + "Versão = " + relatorioUpload.id);

                // The output name follows the same rule applied to the status's stored file name:
                // 'lote.pdf' stays, 'lote.xml' becomes 'lote.txt'.
                String nomePDF = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                if (Path.GetExtension(nomePDF).ToUpper() != ".PDF")
                {
                    nomePDF = Path.GetFileNameWithoutExtension(nomePDF) + ".txt";
                }

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // A status that already points at a lot reuses it. The key is assembled from
                    // the status, with grupo and empresa falling back to the document's values
                    // when the status leaves them null, and the stored record is then read back.
                    if (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI != null)
                    {
                        loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                        loteExportacaoEdi.grupo = (exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI == null ? (int)exportacaoDocumento.grupo : exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI.Value);
                        loteExportacaoEdi.empresa = (exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI == null ? (int)exportacaoDocumento.empresa : exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI.Value);
                        loteExportacaoEdi.sequencia = (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null ? 0 : exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI.Value);
                        // The fetched record replaces the partial one, so the result later copies
                        // its key; the failure paths never delete a lot reused this way.
                        loteExportacaoEdi = loteExportacaoEdiRep.get(loteExportacaoEdi.key());
                    }
                }

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // With no lot on the status, a new one is created in the same way as in the
                    // gerar methods, but named after the status's file.
                    if (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                    {
                        loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                        loteExportacaoEdi.grupo = exportacaoDocumento.grupo;
                        loteExportacaoEdi.empresa = exportacaoDocumento.empresa;
                        loteExportacaoEdi.sequencia = loteExportacaoEdiRep.Sequence(exportacaoDocumento.grupo, exportacaoDocumento.empresa);
                        loteExportacaoEdi.filial = exportacaoDocumento.filial;
                        loteExportacaoEdi.unidade = exportacaoDocumento.unidade;
                        loteExportacaoEdi.dtInc = DateTime.Now;
                        loteExportacaoEdi.usuarioInclusao = !exportacaoDocumento.usuarioInclusao.HasValue ? 1 : exportacaoDocumento.usuarioInclusao.Value;
                        loteExportacaoEdi.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                        loteExportacaoEdi.origem = 3; //Exportação gerada em Lote
                        loteExportacaoEdi.tipoArquivo = exportacaoDocumento.tipoArquivo;
                        loteExportacaoEdi.tipoGeracao = 1; //Importação automatica
                        loteExportacaoEdi.situacao = 1;
                        loteExportacaoEdiRep.Inserir(loteExportacaoEdi);
                    }
                }

                // This parameter step gets only the saved parameter list; unlike the gerar
                // methods, no lot sequence is passed in.
                arquivoExportacao = atribuiValorParametrosRegeracao(exportacaoDocumentoDestinoHorarioStatusParametroList);

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // loteExportacaoEdi holds either the record read back or the one just
                    // inserted, so this one block copies the key in both cases.
                    arquivoExportacao.grupoLoteExportacaoEDI = loteExportacaoEdi.grupo;
                    arquivoExportacao.empresaLoteExportacaoEDI = loteExportacaoEdi.empresa;
                    arquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
                }
                arquivoExportacao.idRelatorio = relatorioUpload.idRelatorio_id;
                arquivoExportacao.idRelatorioUpload = relatorioUpload.id;

                // The connection source is chosen as in gerarArquivo2: DSN lookup by the
                // alternative name, the document's fields when no DSN matches, or the "Context"
                // connection string.
                ConexaoBD conexaoBD = new ConexaoBD();
                if (!string.IsNullOrEmpty(exportacaoDocumento.odbcAlternAtivoNome))
                {
                    Util.Connection connection = Util.ODBC.findDSN(exportacaoDocumento.odbcAlternAtivoNome);
                    if (connection.Found)
                    {
                        conexaoBD.servidor = connection.Host;
                        conexaoBD.porta = connection.Port.ToString();
                        conexaoBD.banco = connection.Database;
                        conexaoBD.usuario = connection.Username;
                        conexaoBD.senha = connection.Password;
                    }
                    else
                    {
                        conexaoBD.servidor = exportacaoDocumento.odbcAlternAtivoNome;
                        conexaoBD.porta = exportacaoDocumento.odbcAlternAtivoPorta.ToString();
                        conexaoBD.banco = exportacaoDocumento.odbcAlternAtivoNomeDataBase;
                        conexaoBD.usuario = exportacaoDocumento.odbcAlternAtivoUsuario;
                        conexaoBD.senha = exportacaoDocumento.odbcAlternAtivoSenha;
                    }
                }
                else
                {
                    Util.Connection conProps = ConnectionString.BuscaDados(ConfigurationManager.ConnectionStrings["Context"].ToString());
                    conexaoBD.servidor = conProps.Host;
                    conexaoBD.porta = conProps.Port.ToString();
                    conexaoBD.banco = conProps.Database;
                    conexaoBD.usuario = conProps.Username;
                    conexaoBD.senha = conProps.Password;
                }

                List<ImpItem> impItemList = new List<ImpItem>();
                impItemList.Add(new ImpItem
                {
                    nomePDF = nomePDF,
                    paramList = arquivoExportacao.RPTValoresParametros().ToArray()
                });
                List<Rpt> rptList = new List<Rpt>();
                rptList.Add(new Rpt
                {
                    nome = relatorio.nomeRelatorio,
                    arquivoRPT = relatorioUpload.conteudoArquivo,
                    caminhoRPT = relatorio.nomeRelatorio,
                    conexaoBD = conexaoBD,
                    impList = impItemList.ToArray()
                });

                SolicImp solicImp = new SolicImp();
                solicImp.versao = "1.00";
                solicImp.RPT = rptList.ToArray();

                RetSolicImp resultado = null;
                try
                {
                    // The request, the status check and the empty-file rule match gerarArquivo2;
                    // only the file name comes from the status.
                    resultado = webRPT.GerarPDF(solicImp);
                    if (resultado.situacaoProcessamento != 0)
                    {
                        throw new Exception(resultado.mensagemRespota);
                    }

                    arquivoExportacao.arquivo = new MemoryStream(resultado.retImpList.First().arquivoGerado);
                    arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                    if (resultado.retImpList.First().quantidadeRegistro <= 0)
                    {
                        arquivoExportacao.arquivoVazio = true;
                    }
                    else
                    {
                        arquivoExportacao.arquivoVazio = false;
                    }
                    arquivoExportacao.erro = false;
                    transacao.commit();
                }
                catch (System.Net.WebException webex)
                {
                    // A connection failure names the service URL; other transport errors carry the
                    // exception message.
                    if (webex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        arquivoExportacao.erroImportacao = "Não foi possivel se conectar no Web Service " + webRPT.Url;
                        Logger.Logger.error(ToString(), arquivoExportacao.erroImportacao, webex.ToString());
                    }
                    else
                    {
                        Logger.Logger.error(ToString(), webex);
                        arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + webex.Message;
                    }
                    // Only a lot created by this call is deleted; a lot reused from the status stays.
                    if (exportacaoDocumento.geraEdi == 1 && exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                    {
                        loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                    }
                    // The rollback follows the lot deletion, and the lot key is then cleared on
                    // the result.
                    transacao.rollback();
                    arquivoExportacao.erro = true;
                    arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                    arquivoExportacao.grupoLoteExportacaoEDI = null;
                    arquivoExportacao.empresaLoteExportacaoEDI = null;
                    arquivoExportacao.idLoteExportacaoEDI = null;
                }
            }
            catch (Exception ex)
            {
                // Deletion needs a repository, which is still null when the failure came first,
                // for example from a missing report id. A lot read back from the status is left in
                // place.
                if (exportacaoDocumento.geraEdi == 1 && loteExportacaoEdiRep != null && exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                {
                    loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                }
                Logger.Logger.error(ToString(), ex);
                transacao.rollback();
                arquivoExportacao.erro = true;
                arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + ex.Message;
                arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                arquivoExportacao.grupoLoteExportacaoEDI = null;
                arquivoExportacao.empresaLoteExportacaoEDI = null;
                arquivoExportacao.idLoteExportacaoEDI = null;
            }

            return arquivoExportacao;
        }
        /// <summary>
        /// Runs the export for one exportacaoDocumentoHorario by building a Model.RPT request and
        /// passing it to BLL.RPT.Imprimir. The lot handling, parameter step, ishorarioNaoExecutado
        /// branch and error results follow the same rules as gerarArquivo2. The response is checked
        /// twice, once for the whole request and once for the first document, and either failure
        /// becomes an error result through the outer catch.
        /// </summary>
        public override ArquivoExportacao gerarArquivo(ExportacaoDocumento exportacaoDocumento, ExportacaoDocumentoHorario exportacaoDocumentoHorario, string nomeArquivo, Boolean ishorarioNaoExecutado, DateTime? datahora)
        {
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            Logger.Logger.debug(ToString(), "inicio da Geração do RPT", null);

            ITransacao transacao = new Transacao().begin();
            DAL.Repositorio.LoteExportacaoEdi loteExportacaoEdiRep = null;
            Model.LoteExportacaoEdi loteExportacaoEdi = new Model.LoteExportacaoEdi();
            loteExportacaoEdi.sequencia = 0;
            try
            {
                DAL.Repositorio.Arquivo.RelatorioUpload relatorioUploadRep = new DAL.Repositorio.Arquivo.RelatorioUpload(transacao);
                DAL.Repositorio.Arquivo.Relatorio relatorioRep = new DAL.Repositorio.Arquivo.Relatorio(transacao);

                List<ExportacaoDocumentoHorarioParametro> exportacaoDocumentoHorarioParametroList = new DAL.Repositorio.ExportacaoDocumentoHorarioParametro(transacao).parametrosHorarios(exportacaoDocumentoHorario.id);

                Logger.Logger.debug(ToString(), "Buscando relatório", "Código = " + exportacaoDocumento.idRelatorio_id);
                // In this method the report record is used only for its name in the log line
                // below; the request identifies the report by the upload ids.
                Model.Arquivo.Relatorio relatorio = relatorioRep.get(exportacaoDocumento.idRelatorio_id);
                Model.Arquivo.RelatorioUpload relatorioUpload = relatorioUploadRep.buscaUltimaVersao(exportacaoDocumento.idRelatorio_id.Value);
                Logger.Logger.debug(ToString(), "Gerando relatório", "RPT = " + relatorio.nomeRelatorio + "Versão = " + relatorioUpload.id);

                // The same .pdf-or-.txt rule as in gerarArquivo2; this name goes into
                // nomeArquivoPDF even when text output is requested.
                String nomePDF = nomeArquivo;
                if (System.IO.Path.GetExtension(nomeArquivo).ToUpper() != ".PDF")
                {
                    nomePDF = System.IO.Path.GetFileNameWithoutExtension(nomeArquivo) + ".txt";
                }

                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                    loteExportacaoEdi.grupo = exportacaoDocumento.grupo;
                    loteExportacaoEdi.empresa = exportacaoDocumento.empresa;
                    loteExportacaoEdi.sequencia = loteExportacaoEdiRep.Sequence(exportacaoDocumento.grupo, exportacaoDocumento.empresa);
                    loteExportacaoEdi.filial = exportacaoDocumento.filial;
                    loteExportacaoEdi.unidade = exportacaoDocumento.unidade;
                    loteExportacaoEdi.dtInc = DateTime.Now;
                    loteExportacaoEdi.usuarioInclusao = !exportacaoDocumento.usuarioInclusao.HasValue ? 1 : exportacaoDocumento.usuarioInclusao.Value;
                    loteExportacaoEdi.nomeArquivo = nomeArquivo;
                    loteExportacaoEdi.origem = 3; //Exportação gerada em Lote
                    loteExportacaoEdi.tipoArquivo = exportacaoDocumento.tipoArquivo;
                    loteExportacaoEdi.tipoGeracao = 1; //Importação automatica
                    loteExportacaoEdi.situacao = 1;
                    loteExportacaoEdiRep.Inserir(loteExportacaoEdi);
                }

                // As in gerarArquivo2, the lot sequence is passed into the parameter step, and it
                // is 0 when no lot was created.
                arquivoExportacao = atribuiValorParametros(exportacaoDocumento, exportacaoDocumentoHorario, exportacaoDocumentoHorarioParametroList, nomeArquivo, loteExportacaoEdi.sequencia, datahora);

                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    arquivoExportacao.grupoLoteExportacaoEDI = exportacaoDocumento.grupo;
                    arquivoExportacao.empresaLoteExportacaoEDI = exportacaoDocumento.empresa;
                    arquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
                }
                arquivoExportacao.idRelatorio = relatorioUpload.idRelatorio_id;
                arquivoExportacao.idRelatorioUpload = relatorioUpload.id;
                if (!ishorarioNaoExecutado)
                {
                    // The connection source is chosen as in the other methods, but it is filled
                    // into ConexaoBancoDados, the connection type that Model.RPT.RPT takes.
                    ConexaoBancoDados conexaoBancoDados = new ConexaoBancoDados();
                    if (!string.IsNullOrEmpty(exportacaoDocumento.odbcAlternAtivoNome))
                    {
                        Util.Connection connection = Util.ODBC.findDSN(exportacaoDocumento.odbcAlternAtivoNome);
                        if (connection.Found)
                        {
                            conexaoBancoDados.servidor = connection.Host;
                            conexaoBancoDados.porta = connection.Port.ToString();
                            conexaoBancoDados.banco = connection.Database;
                            conexaoBancoDados.usuario = connection.Username;
                            conexaoBancoDados.senha = connection.Password;
                        }
                        else
                        {
                            conexaoBancoDados.servidor = exportacaoDocumento.odbcAlternAtivoNome;
                            conexaoBancoDados.porta = exportacaoDocumento.odbcAlternAtivoPorta.ToString();
                            conexaoBancoDados.banco = exportacaoDocumento.odbcAlternAtivoNomeDataBase;
                            conexaoBancoDados.usuario = exportacaoDocumento.odbcAlternAtivoUsuario;
                            conexaoBancoDados.senha = exportacaoDocumento.odbcAlternAtivoSenha;
                        }
                    }
                    else
                    {
                        Util.Connection conProps = ConnectionString.BuscaDados(ConfigurationManager.ConnectionStrings["Context"].ToString());
                        conexaoBancoDados.servidor = conProps.Host;
                        conexaoBancoDados.porta = conProps.Port.ToString();
                        conexaoBancoDados.banco = conProps.Database;
                        conexaoBancoDados.usuario = conProps.Username;
                        conexaoBancoDados.senha = conProps.Password;
                    }

                    try
                    {
                        // One report entry identified by report and upload ids instead of file
                        // bytes; its parameter values come from RPTValoresParametrosNovo on the
                        // result object.
                        Model.RPT.RPT RPTNovo = new Model.RPT.RPT();
                        RPTNovo.idRelatorio = relatorioUpload.idRelatorio_id;
                        RPTNovo.idRelatorioUpload = relatorioUpload.id;
                        RPTNovo.conexaoBancoDados = conexaoBancoDados;
                        RPTNovo.nomeArquivoPDF = nomePDF;
                        RPTNovo.parametros = arquivoExportacao.RPTValoresParametrosNovo();
                        // The output type follows the same extension test as the output name: a
                        // .pdf name in any case asks for PDF, and anything else, such as
                        // 'extrato.csv', asks for TEXTO.
                        if (Path.GetExtension(nomeArquivo).ToUpper() != ".PDF")
                        {
                            RPTNovo.tipoArquivo = tipoGeracao.TEXTO;
                        }
                        else
                        {
                            RPTNovo.tipoArquivo = tipoGeracao.PDF;
                        }

                        Model.RPT.SolicitacaoImpressao solicitacaoImpressao = new Model.RPT.SolicitacaoImpressao();
                        // Add relies on rpts already being a list on a newly created
                        // SolicitacaoImpressao.
                        solicitacaoImpressao.rpts.Add(RPTNovo);

                        // Printing goes through BLL.RPT.Imprimir, so this method sets up no
                        // service URL or timeout.
                        var resultado = new BLL.RPT.Imprimir().imprimir(solicitacaoImpressao);

                        // The overall status must be ObtidoSucesso. Any other value is thrown as a
                        // plain Exception with the response message, which the WebException catch
                        // does not take, so the outer catch builds the error result.
                        if (resultado.situacaoProcessamentoDocumentos != SituacaoProcessamento.ObtidoSucesso)
                        {
                            throw new Exception(resultado.mensagemResposta);
                        }

                        // Only the first document is read; for an empty list FirstOrDefault
                        // returns null and the status access below throws, which also ends in the
                        // outer catch.
                        var retornoImpressaoDocumento = resultado.retornoImpressaoDocumento.FirstOrDefault();

                        // The request can succeed overall while this document fails, so the
                        // document's own status is checked and its own message used.
                        if (retornoImpressaoDocumento.situacaoProcessamentoDocumento != SituacaoProcessamentoDocumento.ObtidoSucesso)
                        {
                            throw new Exception(retornoImpressaoDocumento.mensagemResposta);
                        }

                        arquivoExportacao.arquivo = new MemoryStream(retornoImpressaoDocumento.arquivoGerado);
                        arquivoExportacao.nomeArquivo = nomeArquivo;
                        // The same emptiness rule applies: a quantidadeRegistro of 0 or less marks
                        // the file empty.
                        if (retornoImpressaoDocumento.quantidadeRegistro <= 0)
                        {
                            arquivoExportacao.arquivoVazio = true;
                        }
                        else
                        {
                            arquivoExportacao.arquivoVazio = false;
                        }
                        arquivoExportacao.erro = false;
                        // The commit comes after the stream and flags are set, so any earlier
                        // failure in this block rolls back instead.
                        transacao.commit();
                    }
                    catch (System.Net.WebException webex)
                    {
                        // In this handler the rollback happens before logging and before deleting
                        // the lot. A connection failure is reported as "Falha de conexão".
                        transacao.rollback();
                        if (webex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            arquivoExportacao.erroImportacao = "Falha de conexão: " + webex.Message;
                            Logger.Logger.error(ToString(), "Falha de conexão: " + webex.Message, webex.ToString());
                        }
                        else
                        {
                            Logger.Logger.error(ToString(), webex);
                            arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + webex.Message;
                        }
                        // This condition matches the one that created the lot, so the repository
                        // is set here.
                        if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                        {
                            loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                        }
                        arquivoExportacao.erro = true;
                        arquivoExportacao.nomeArquivo = nomeArquivo;
                        arquivoExportacao.grupoLoteExportacaoEDI = null;
                        arquivoExportacao.empresaLoteExportacaoEDI = null;
                        arquivoExportacao.idLoteExportacaoEDI = null;
                    }
                }
                else
                {
                    // When ishorarioNaoExecutado is true, the result is marked empty with no error
                    // and no lot, and the transaction is committed.
                    arquivoExportacao.nomeArquivo = nomeArquivo;
                    arquivoExportacao.grupoLoteExportacaoEDI = null;
                    arquivoExportacao.empresaLoteExportacaoEDI = null;
                    arquivoExportacao.idLoteExportacaoEDI = null;
                    arquivoExportacao.erroImportacao = "";
                    arquivoExportacao.arquivoVazio = true;
                    arquivoExportacao.erro = false;
                    transacao.commit();
                }
            }
            catch (Exception ex)
            {
                // Failures outside the print call land here. The repository check skips the
                // deletion when nothing was inserted yet, for example when the report id is
                // missing.
                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado && loteExportacaoEdiRep != null)
                {
                    loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                }
                Logger.Logger.error(ToString(), ex);
                transacao.rollback();
                arquivoExportacao.erro = true;
                arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + ex.Message;
                arquivoExportacao.nomeArquivo = nomeArquivo;
                arquivoExportacao.grupoLoteExportacaoEDI = null;
                arquivoExportacao.empresaLoteExportacaoEDI = null;
                arquivoExportacao.idLoteExportacaoEDI = null;
            }

            return arquivoExportacao;
        }

        /// <summary>
        /// Regenerates a file for a saved ExportacaoDocumentoDestinoHorarioStatus through
        /// BLL.RPT.Imprimir. Parameters and file name come from the status, and the lot is reused
        /// or created as in regerarArquivo2. The response is checked at request level and at
        /// document level as in gerarArquivo.
        /// </summary>
        public override ArquivoExportacao regerarArquivo(ExportacaoDocumento exportacaoDocumento, Model.ExportacaoDocumentoDestinoHorarioStatus exportacaoDocumentoDestinoHorarioStatus)
        {
            ArquivoExportacao arquivoExportacao = new ArquivoExportacao();
            Logger.Logger.debug(ToString(), "inicio da Geração do RPT", null);

            ITransacao transacao = new Transacao().begin();
            DAL.Repositorio.LoteExportacaoEdi loteExportacaoEdiRep = null;
            Model.LoteExportacaoEdi loteExportacaoEdi = new Model.LoteExportacaoEdi();
            loteExportacaoEdi.sequencia = 0;
            try
            {
                DAL.Repositorio.Arquivo.RelatorioUpload relatorioUploadRep = new DAL.Repositorio.Arquivo.RelatorioUpload(transacao);
                DAL.Repositorio.Arquivo.Relatorio relatorioRep = new DAL.Repositorio.Arquivo.Relatorio(transacao);

                // Parameter values are read by the status id, inside the shared transaction.
                List<ExportacaoDocumentoDestinoHorarioStatusParametro> exportacaoDocumentoDestinoHorarioStatusParametroList = new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus(transacao).buscaParametrosRegeracao(exportacaoDocumentoDestinoHorarioStatus.id);

                Logger.Logger.debug(ToString(), "Buscando relatório", "Código = " + exportacaoDocumento.idRelatorio_id);
                Model.Arquivo.Relatorio relatorio = relatorioRep.get(exportacaoDocumento.idRelatorio_id);
                Model.Arquivo.RelatorioUpload relatorioUpload = relatorioUploadRep.buscaUltimaVersao(exportacaoDocumento.idRelatorio_id.Value);
                Logger.Logger.debug(ToString(), "Gerando relatório", "RPT = " + relatorio.nomeRelatorio + "Versão = " + relatorioUpload.id);

                // The output name comes from the status's stored name: 'retorno.PDF' stays,
                // 'retorno.csv' becomes 'retorno.txt'.
                String nomePDF = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                if (Path.GetExtension(nomePDF).ToUpper() != ".PDF")
                {
                    nomePDF = Path.GetFileNameWithoutExtension(nomePDF) + ".txt";
                }

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // When the status already has a lot, its key is built from the status, with
                    // grupo and empresa defaulting to the document's values, and the stored record
                    // is read back.
                    if (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI != null)
                    {
                        loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                        loteExportacaoEdi.grupo = (exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI == null ? (int)exportacaoDocumento.grupo : exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI.Value);
                        loteExportacaoEdi.empresa = (exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI == null ? (int)exportacaoDocumento.empresa : exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI.Value);
                        loteExportacaoEdi.sequencia = (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null ? 0 : exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI.Value);
                        loteExportacaoEdi = loteExportacaoEdiRep.get(loteExportacaoEdi.key());
                    }
                }

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // When the status has no lot, a new one is inserted with a fresh sequence for
                    // grupo and empresa and the status's file name.
                    if (exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                    {
                        loteExportacaoEdiRep = new DAL.Repositorio.LoteExportacaoEdi();
                        loteExportacaoEdi.grupo = exportacaoDocumento.grupo;
                        loteExportacaoEdi.empresa = exportacaoDocumento.empresa;
                        loteExportacaoEdi.sequencia = loteExportacaoEdiRep.Sequence(exportacaoDocumento.grupo, exportacaoDocumento.empresa);
                        loteExportacaoEdi.filial = exportacaoDocumento.filial;
                        loteExportacaoEdi.unidade = exportacaoDocumento.unidade;
                        loteExportacaoEdi.dtInc = DateTime.Now;
                        loteExportacaoEdi.usuarioInclusao = !exportacaoDocumento.usuarioInclusao.HasValue ? 1 : exportacaoDocumento.usuarioInclusao.Value;
                        loteExportacaoEdi.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                        loteExportacaoEdi.origem = 3; //Exportação gerada em Lote
                        loteExportacaoEdi.tipoArquivo = exportacaoDocumento.tipoArquivo;
                        loteExportacaoEdi.tipoGeracao = 1; //Importação automatica
                        loteExportacaoEdi.situacao = 1;
                        loteExportacaoEdiRep.Inserir(loteExportacaoEdi);
                    }
                }

                // Only the saved parameter list is passed in; the lot sequence does not reach this
                // step.
                arquivoExportacao = atribuiValorParametrosRegeracao(exportacaoDocumentoDestinoHorarioStatusParametroList);

                if (exportacaoDocumento.geraEdi == 1)
                {
                    // This block copies the key of whichever lot was read back or inserted above.
                    arquivoExportacao.grupoLoteExportacaoEDI = loteExportacaoEdi.grupo;
                    arquivoExportacao.empresaLoteExportacaoEDI = loteExportacaoEdi.empresa;
                    arquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
                }
                arquivoExportacao.idRelatorio = relatorioUpload.idRelatorio_id;
                arquivoExportacao.idRelatorioUpload = relatorioUpload.id;

                // The connection source is chosen as in gerarArquivo: DSN lookup, then the
                // document's alternative fields, then the "Context" connection string.
                ConexaoBancoDados conexaoBancoDados = new ConexaoBancoDados();
                if (!string.IsNullOrEmpty(exportacaoDocumento.odbcAlternAtivoNome))
                {
                    Util.Connection connection = Util.ODBC.findDSN(exportacaoDocumento.odbcAlternAtivoNome);
                    if (connection.Found)
                    {
                        conexaoBancoDados.servidor = connection.Host;
                        conexaoBancoDados.porta = connection.Port.ToString();
                        conexaoBancoDados.banco = connection.Database;
                        conexaoBancoDados.usuario = connection.Username;
                        conexaoBancoDados.senha = connection.Password;
                    }
                    else
                    {
                        conexaoBancoDados.servidor = exportacaoDocumento.odbcAlternAtivoNome;
                        conexaoBancoDados.porta = exportacaoDocumento.odbcAlternAtivoPorta.ToString();
                        conexaoBancoDados.banco = exportacaoDocumento.odbcAlternAtivoNomeDataBase;
                        conexaoBancoDados.usuario = exportacaoDocumento.odbcAlternAtivoUsuario;
                        conexaoBancoDados.senha = exportacaoDocumento.odbcAlternAtivoSenha;
                    }
                }
                else
                {
                    Util.Connection conProps = ConnectionString.BuscaDados(ConfigurationManager.ConnectionStrings["Context"].ToString());
                    conexaoBancoDados.servidor = conProps.Host;
                    conexaoBancoDados.porta = conProps.Port.ToString();
                    conexaoBancoDados.banco = conProps.Database;
                    conexaoBancoDados.usuario = conProps.Username;
                    conexaoBancoDados.senha = conProps.Password;
                }

                try
                {
                    // The request is built as in gerarArquivo, identified by upload ids and
                    // carrying RPTValoresParametrosNovo values.
                    Model.RPT.RPT RPTNovo = new Model.RPT.RPT();
                    RPTNovo.idRelatorio = relatorioUpload.idRelatorio_id;
                    RPTNovo.idRelatorioUpload = relatorioUpload.id;
                    RPTNovo.conexaoBancoDados = conexaoBancoDados;
                    RPTNovo.nomeArquivoPDF = nomePDF;
                    RPTNovo.parametros = arquivoExportacao.RPTValoresParametrosNovo();
                    // The output type is tested on the status's stored name: a .pdf name in any
                    // case gives PDF, and anything else gives TEXTO.
                    if (Path.GetExtension(exportacaoDocumentoDestinoHorarioStatus.nomeArquivo).ToUpper() != ".PDF")
                    {
                        RPTNovo.tipoArquivo = tipoGeracao.TEXTO;
                    }
                    else
                    {
                        RPTNovo.tipoArquivo = tipoGeracao.PDF;
                    }

                    Model.RPT.SolicitacaoImpressao solicitacaoImpressao = new Model.RPT.SolicitacaoImpressao();
                    solicitacaoImpressao.rpts.Add(RPTNovo);

                    // The print call runs in process, so there is no URL or timeout to configure.
                    var resultado = new BLL.RPT.Imprimir().imprimir(solicitacaoImpressao);

                    if (resultado.situacaoProcessamentoDocumentos != SituacaoProcessamento.ObtidoSucesso)
                    {
                        throw new Exception(resultado.mensagemResposta);
                    }

                    // The request-level status was checked above, and this checks the first
                    // document's own status; an empty list gives null here and the next line
                    // throws into the outer catch.
                    var retornoImpressaoDocumento = resultado.retornoImpressaoDocumento.FirstOrDefault();

                    if (retornoImpressaoDocumento.situacaoProcessamentoDocumento != SituacaoProcessamentoDocumento.ObtidoSucesso)
                    {
                        throw new Exception(retornoImpressaoDocumento.mensagemResposta);
                    }

                    // The stream wraps the returned bytes, and the result is named after the
                    // status's file.
                    arquivoExportacao.arquivo = new MemoryStream(retornoImpressaoDocumento.arquivoGerado);
                    arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                    if (retornoImpressaoDocumento.quantidadeRegistro <= 0)
                    {
                        arquivoExportacao.arquivoVazio = true;
                    }
                    else
                    {
                        arquivoExportacao.arquivoVazio = false;
                    }
                    arquivoExportacao.erro = false;
                    // The commit comes after the result is filled in, so a failure earlier in this
                    // block rolls back.
                    transacao.commit();
                }
                catch (System.Net.WebException webex)
                {
                    // A connection failure gets the 'Falha de conexão: ' prefix; other transport
                    // errors keep the export error prefix.
                    if (webex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        arquivoExportacao.erroImportacao = "Falha de conexão: " + webex.Message;
                        Logger.Logger.error(ToString(), arquivoExportacao.erroImportacao, webex.ToString());
                    }
                    else
                    {
                        Logger.Logger.error(ToString(), webex);
                        arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + webex.Message;
                    }
                    // Only a lot created by this call is deleted; a lot reused from the status stays.
                    if (exportacaoDocumento.geraEdi == 1 && exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                    {
                        loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                    }
                    // The rollback follows the lot deletion, and the lot key on the result is
                    // cleared.
                    transacao.rollback();
                    arquivoExportacao.erro = true;
                    arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                    arquivoExportacao.grupoLoteExportacaoEDI = null;
                    arquivoExportacao.empresaLoteExportacaoEDI = null;
                    arquivoExportacao.idLoteExportacaoEDI = null;
                }
            }
            catch (Exception ex)
            {
                // The null check covers failures raised before any lot repository was created; a
                // lot reused from the status is kept.
                if (exportacaoDocumento.geraEdi == 1 && loteExportacaoEdiRep != null && exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI == null)
                {
                    loteExportacaoEdiRep.Deletar(loteExportacaoEdi);
                }
                Logger.Logger.error(ToString(), ex);
                // The rollback follows the possible deletion; the message combines the export
                // error prefix with the exception text.
                transacao.rollback();
                arquivoExportacao.erro = true;
                arquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + ex.Message;
                arquivoExportacao.nomeArquivo = exportacaoDocumentoDestinoHorarioStatus.nomeArquivo;
                arquivoExportacao.grupoLoteExportacaoEDI = null;
                arquivoExportacao.empresaLoteExportacaoEDI = null;
                arquivoExportacao.idLoteExportacaoEDI = null;
            }

            return arquivoExportacao;
        }
    }
}
