/*
 * Exercises report printing from end to end. Templates are written into arquivo.relatorio and
 * arquivo.relatorioupload, a request holding one or more RPT entries goes to
 * BLL.RPT.Imprimir.imprimir, and the per-document status, bytes and Base64 copy are checked.
 * Further tests cover missing templates and a custom paper type with file return turned off.
 * Others cover the ODBC connection set on a report and its subreport, and the merging of stored
 * PDFs in a chosen order. Helpers build template rows, request entries and in-memory PDFs.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.RPT;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class RelatorioTests
    {
        /// <summary>
        /// Report id with one upload per template version (ids id*10+1.. ); tipoPapel is the paper type.
        /// </summary>
        internal static void gravaRelatorio(long id, string nome, int versoes, int? tipoPapel = null)
        {
            // Upload rows are deleted before the report row so that the report can be recreated
            // with the same id on every run.
            Banco.executa("delete from arquivo.relatorioupload where idrelatorio = " + id + "; delete from arquivo.relatorio where id = " + id);
            // A null tipoPapel writes SQL null into tipopapelimpressora; otherwise the number is
            // concatenated as is, for example 5103 in the custom paper test.
            Banco.executa("insert into arquivo.relatorio (id, autor, tipodocumento, nomerelatorio, ediexportacao, dtinc, orientacao, tipopapelimpressora) values (" + id + ", 1, 7, '" + nome + "', 2, now(), 1, " + (tipoPapel == null ? "null" : tipoPapel.ToString()) + ")");
            // For id 5101 and versoes 2, the loop inserts uploads 51011 and 51012 with sequencia 1
            // and 2 and contents 'modelo 1' and 'modelo 2'. With versoes 0 it inserts none, which
            // gives a report with no template file.
            for (int v = 1; v <= versoes; v++)
            {
                Banco.executa("insert into arquivo.relatorioupload (id, idrelatorio, sequencia, conteudoarquivo, dtinc, ativo, codigousuario) values (" + (id * 10 + v) + ", " + id + ", " + v + ", convert_to('modelo " + v + "', 'UTF8'), now(), 1, 1)");
            }
        }

        /// <summary>
        /// nomeValor is read in pairs, so ("numero", "77", "cliente", "ACME") yields two
        /// parameters. The array needs an even length, because a trailing name with no value makes
        /// nomeValor[i + 1] throw IndexOutOfRangeException.
        /// </summary>
        private static Model.RPT.RPT rpt(long idRelatorio, long idRelatorioUpload, tipoGeracao tipo, string nomeArquivo, params string[] nomeValor)
        {
            // Entries that name no specific upload pass idRelatorioUpload 0; a nonzero value such
            // as 51011 names an upload row directly.
            var rpt = new Model.RPT.RPT { idRelatorio = idRelatorio, idRelatorioUpload = idRelatorioUpload, tipoArquivo = tipo, nomeArquivoPDF = nomeArquivo };
            for (int i = 0; i < nomeValor.Length; i += 2) rpt.parametros.Add(new Parametro { nome = nomeValor[i], valor = nomeValor[i + 1] });
            return rpt;
        }

        /// <summary>
        /// Builds a PDF of the given page size in memory. NewPage on the still-empty first page
        /// adds no page, so the result has exactly paginas pages, for example two for the A4 file
        /// in the merge test.
        /// </summary>
        internal static byte[] pdf(Rectangle tamanho, int paginas)
        {
            using (var saida = new MemoryStream())
            {
                var documento = new Document(tamanho);
                PdfWriter.GetInstance(documento, saida);
                documento.Open();
                for (int i = 0; i < paginas; i++) { documento.NewPage(); documento.Add(new Paragraph("pagina " + i)); }
                // Close has to run before ToArray, because the writer finishes the PDF into the
                // stream only when the document is closed.
                documento.Close();
                return saida.ToArray();
            }
        }

        [Fact]
        public void imprimeModeloGuardadoEmPdfEEmTextoNoMesmoPedido()
        {
            // Two template versions are stored. The PDF entry passes upload 0, while the text
            // entry names upload 51011, version 1, directly.
            gravaRelatorio(5101, "Fatura.rpt", 2);
            var solicitacao = new SolicitacaoImpressao();
            solicitacao.rpts.Add(rpt(5101, 0, tipoGeracao.PDF, "fatura.pdf", "numero", "77", "cliente", "ACME"));
            solicitacao.rpts.Add(rpt(5101, 51011, tipoGeracao.TEXTO, "fatura.txt", "numero", "78"));

            // Both entries go in one request and come back in retornoImpressaoDocumento in the
            // order they were added, which the reads at index 0 and 1 rely on.
            RetornoImpressao retorno = new BLL.RPT.Imprimir().imprimir(solicitacao);

            // The response message is passed as the assertion message, so a failure shows why
            // processing did not succeed.
            Assert.True(retorno.situacaoProcessamentoDocumentos == SituacaoProcessamento.ObtidoSucesso, retorno.mensagemResposta);
            Assert.Equal("Arquivo(s) gerado(s) com sucesso", retorno.mensagemResposta);
            RetornoImpressaoDocumento documentoPdf = retorno.retornoImpressaoDocumento[0], documentoTexto = retorno.retornoImpressaoDocumento[1];
            Assert.Equal(SituacaoProcessamentoDocumento.ObtidoSucesso, documentoPdf.situacaoProcessamentoDocumento);
            Assert.Equal("fatura.pdf", documentoPdf.nomeArquivoGerado);
            Assert.Equal("Fatura.rpt", documentoPdf.nomeArquivoRPT);
            // The expected counts, 2 here and 1 for the text entry, equal the number of parameters
            // each entry was given.
            Assert.Equal(2, documentoPdf.quantidadeRegistro);
            Assert.Equal(1, new PdfReader(documentoPdf.arquivoGerado).NumberOfPages);
            // With retornarArquivo left at its default, the bytes come back both raw and as the
            // same content in Base64 in arquivoGeradoHTML.
            Assert.Equal(System.Convert.ToBase64String(documentoPdf.arquivoGerado), documentoPdf.arquivoGeradoHTML);
            Assert.Equal(SituacaoProcessamentoDocumento.ObtidoSucesso, documentoTexto.situacaoProcessamentoDocumento);
            Assert.Equal("fatura.txt", documentoTexto.nomeArquivoGerado);
            // The text file is expected to hold FATURA followed by digits, a CRLF, and then 78,
            // the numero parameter of that entry.
            Assert.Matches("^FATURA[0-9]+\r\n78$", Encoding.UTF8.GetString(documentoTexto.arquivoGerado));
            Assert.Equal(1, documentoTexto.quantidadeRegistro);
        }

        [Fact]
        public void modeloAusenteDevolveErro()
        {
            // With zero versions the report row exists but has no upload, so the lookup by report
            // id fails.
            gravaRelatorio(5102, "SemModelo.rpt", 0);
            var solicitacao = new SolicitacaoImpressao();
            solicitacao.rpts.Add(rpt(5102, 0, tipoGeracao.PDF, "x.pdf"));
            RetornoImpressao retorno = new BLL.RPT.Imprimir().imprimir(solicitacao);
            Assert.Equal(SituacaoProcessamento.Error, retorno.situacaoProcessamentoDocumentos);
            Assert.Equal("Relatório de ID 5102 não encontrado.", retorno.mensagemResposta);

            // The same request is reused, pointing at upload 51029, which gravaRelatorio never
            // creates; this switches the error to the IDUpload message.
            solicitacao.rpts[0].idRelatorioUpload = 51029;
            retorno = new BLL.RPT.Imprimir().imprimir(solicitacao);
            Assert.Equal(SituacaoProcessamento.Error, retorno.situacaoProcessamentoDocumentos);
            Assert.Equal("Relatório de IDUpload 51029 não encontrado.", retorno.mensagemResposta);
        }

        [Fact]
        public void papelCustomizadoSemImpressoraAindaExporta()
        {
            // The custom paper row, 100 by 150, is recreated on each run and tied to the report
            // through the tipoPapel argument of gravaRelatorio.
            Banco.executa("delete from arquivo.tipopapelimpressora where id = 5103; insert into arquivo.tipopapelimpressora (id, dtinc, usuarioinclusao, nome, altura, largura, customizado) values (5103, now(), 1, 'Etiqueta', 100, 150, 1)");
            gravaRelatorio(5103, "Etiqueta.rpt", 1, 5103);
            // With retornarArquivo false the byte field stays null, yet the Base64 copy is still
            // filled, since the last assertion decodes it into a one-page PDF.
            var solicitacao = new SolicitacaoImpressao { retornarArquivo = false };
            solicitacao.rpts.Add(rpt(5103, 0, tipoGeracao.PDF, "etiqueta.pdf", "numero", "5"));

            RetornoImpressao retorno = new BLL.RPT.Imprimir().imprimir(solicitacao);

            Assert.True(retorno.situacaoProcessamentoDocumentos == SituacaoProcessamento.ObtidoSucesso, retorno.mensagemResposta);
            Assert.Null(retorno.retornoImpressaoDocumento[0].arquivoGerado);
            Assert.Equal(1, new PdfReader(System.Convert.FromBase64String(retorno.retornoImpressaoDocumento[0].arquivoGeradoHTML)).NumberOfPages);
        }

        [Fact]
        public void conexaoOdbcUsaODriverUnicodeComPortaEOServidorSemPorta()
        {
            // Each run gets its own temp folder. Its odbcinst.ini lists both an ANSI and a Unicode
            // driver, so the test can check which one gets chosen.
            string pasta = Path.Combine(Path.GetTempPath(), "odbc-j5-" + System.Guid.NewGuid());
            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "odbcinst.ini"), "[ODBC]\nTrace=No\n[PostgreSQL ANSI]\nDriver=psqlodbca.so\n[PostgreSQL Unicode]\nDriver=psqlodbcw.so\n");
            // ODBCSYSINI tells unixODBC which folder holds odbcinst.ini. The previous value is
            // kept so that the finally block can put it back.
            string anterior = System.Environment.GetEnvironmentVariable("ODBCSYSINI");
            System.Environment.SetEnvironmentVariable("ODBCSYSINI", pasta);
            try
            {
                // The same file is loaded twice so that one document can become a subreport of the
                // other, which lets the test check that the subreport gets the connection too.
                File.WriteAllText(Path.Combine(pasta, "modelo.rpt"), "modelo");
                var relatorio = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                relatorio.Load(Path.Combine(pasta, "modelo.rpt"));
                var subrelatorio = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                subrelatorio.Load(Path.Combine(pasta, "modelo.rpt"));
                relatorio.Subreports.Add(subrelatorio);

                // ServerName carries the whole driver string with host and port, DatabaseName is
                // base and UserID is eu. Password is empty because senha was not set.
                var comPorta = BLL.RPT.Imprimir.SetOdbcConnection(relatorio, new ConexaoBancoDados { servidor = "db", porta = "5433", banco = "base", usuario = "eu" });
                Assert.Same(relatorio, comPorta);
                Assert.Equal("Driver={PostgreSQL Unicode};Server=db;Port=5433;|base|eu|", string.Join("|", relatorio.DataSourceConnections[0].ServerName, relatorio.DataSourceConnections[0].DatabaseName, relatorio.DataSourceConnections[0].UserID, relatorio.DataSourceConnections[0].Password));
                Assert.Equal("Driver={PostgreSQL Unicode};Server=db;Port=5433;|base|eu|", string.Join("|", subrelatorio.DataSourceConnections[0].ServerName, subrelatorio.DataSourceConnections[0].DatabaseName, subrelatorio.DataSourceConnections[0].UserID, subrelatorio.DataSourceConnections[0].Password));

                // Without porta, ServerName is just the host db2, and the given senha pw becomes
                // the Password.
                BLL.RPT.Imprimir.SetOdbcConnection(relatorio, new ConexaoBancoDados { servidor = "db2", banco = "base", usuario = "eu", senha = "pw" });
                Assert.Equal("db2|pw", relatorio.DataSourceConnections[0].ServerName + "|" + relatorio.DataSourceConnections[0].Password);
            }
            finally
            {
                // This runs even when an assertion fails; if the variable was unset before,
                // passing null removes it again.
                System.Environment.SetEnvironmentVariable("ODBCSYSINI", anterior);
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void mergeDePdfsGuardadosSomaAsPaginasNaOrdemPedida()
        {
            var repositorio = new DAL.Repositorio.Arquivo.ArquivoBinario();
            // The A4 file has two pages with grupo 1 and tipoinclusao 2. The A5 file has one page
            // with grupo 2 and tipoinclusao 1.
            var a4 = new Model.Arquivo.ArquivoBinario { id = repositorio.sequence(), dtinc = System.DateTime.Now, tipoArquivo_id = 7, grupo = 1, tipoinclusao = 2, nomeArquivo = "a4", extensao = "pdf", conteudoArquivo = pdf(PageSize.A4, 2) };
            var a5 = new Model.Arquivo.ArquivoBinario { id = repositorio.sequence(), dtinc = System.DateTime.Now, tipoArquivo_id = 7, grupo = 2, tipoinclusao = 1, nomeArquivo = "a5", extensao = "pdf", conteudoArquivo = pdf(PageSize.A5, 1) };
            repositorio.inserir(a4);
            repositorio.inserir(a5);
            // The list holds A5 before A4, and both are read back by id, so the merge works on the
            // stored content rather than the in-memory objects.
            var guardados = new List<Model.Arquivo.ArquivoBinario> { new DAL.Repositorio.Arquivo.ArquivoBinario().buscaPorId(a5.id), new DAL.Repositorio.Arquivo.ArquivoBinario().buscaPorId(a4.id) };
            string caminho = Path.Combine(Path.GetTempPath(), "merge-" + a4.id + ".pdf");

            // Whatever the list order, the default call is expected to put the A4 page first and
            // the call with true to put the A5 page first. That is ascending grupo in the first
            // case and ascending tipoinclusao in the second.
            new BLL.RPT.Imprimir().Merge(caminho, guardados);
            var porGrupo = new PdfReader(File.ReadAllBytes(caminho));
            new BLL.RPT.Imprimir().Merge(caminho, guardados, true);
            var porTipoInclusao = new PdfReader(File.ReadAllBytes(caminho));
            // Both merges write the same path, so each reader is built before the next call
            // overwrites the file.
            File.Delete(caminho);

            Assert.Equal(3, porGrupo.NumberOfPages);
            Assert.Equal(PageSize.A4.Height, porGrupo.GetPageSize(1).Height);
            Assert.Equal(3, porTipoInclusao.NumberOfPages);
            Assert.Equal(PageSize.A5.Height, porTipoInclusao.GetPageSize(1).Height);
        }
    }
}
