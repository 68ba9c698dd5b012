/*
 * Creates download request 4401 with two document rows, then checks the order in which the
 * documents are found and the files drawn from their XML, document PDF and invoice PDF columns. It
 * also checks that updating the request stores its status, completion date and zip content.
 * Lookups for 4402, which has no rows, give an empty list or null.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Customer download requests and the files of their documents (grupo 404).
    /// </summary>
    [Collection("banco")]
    public class SacTests
    {
        [Fact]
        public void solicitacaoDeDownloadEntregaOsArquivosDosDocumentos()
        {
            // Document rows are deleted before their request so that the fixed ids can be reused
            // on every run.
            Banco.executa("delete from manutencao.sac_solicitacaodownloaddocumento where idsolicitacao = 4401; delete from manutencao.sac_solicitacaodownload where id = 4401");
            var solicitacoes = new BLL.Manutencao.Sac_SolicitacaoDownload();
            solicitacoes.Inserir(new Model.Manutencao.Sac_SolicitacaoDownload() { id = 4401, situacao = 1, grupo = 404, empresa = 1, codigousuario = 9, dtexpira = new DateTime(2026, 12, 31), dtinc = DateTime.Now });
            // Row 44012 carries an XML and a document PDF. Row 44011 has no file at insert and
            // receives only an invoice PDF from the update that follows.
            Banco.executa("insert into manutencao.sac_solicitacaodownloaddocumento (id, idsolicitacao, situacaoxml, situacaoxmlcancelamento, situacaopdf, situacaofatura, nomearquivoxml, conteudoarquivoxml, nomearquivopdfdocumento, conteudoarquivopdfdocumento, dtinc, tipodocumento) " +
                "values (44012, 4401, 1, 0, 1, 0, 'cte-1.xml', '<cte/>', 'cte-1.pdf', '%PDF-1', now(), 6), (44011, 4401, 0, 0, 0, 0, null, null, null, null, now(), 6)");
            Banco.executa("update manutencao.sac_solicitacaodownloaddocumento set nomearquivopdffatura = 'fatura-1.pdf', conteudoarquivopdffatura = 'fatura' where id = 44011");

            // The documents come back ordered by id, 44011 before 44012, although they were
            // inserted in the other order.
            Assert.Equal(new long[] { 44011, 44012 }, new BLL.Manutencao.Sac_SolicitacaoDownloadDocumento().buscaPorIdSolicitacaoDownload(4401).Select(d => d.id));
            var arquivos = new BLL.Arquivo.ArquivoBinario().BuscaDocumentodownload("4401");
            // The invoice of 44011 comes first, then the XML and the PDF of 44012, with each
            // extension taken without the dot.
            Assert.Equal(new[] { "fatura-1.pdf pdf 6 fatura", "cte-1.xml xml 6 <cte/>", "cte-1.pdf pdf 6 %PDF-1" }, arquivos.Select(a => a.nomeArquivo + " " + a.extensao + " " + a.tamanho + " " + Encoding.UTF8.GetString(a.conteudoArquivo)));
            // The request id is passed as a string, and a request with no rows yields an empty
            // result, not null.
            Assert.Empty(new BLL.Arquivo.ArquivoBinario().BuscaDocumentodownload("4402"));

            // The record is read, changed and saved whole. codigousuario 9 is not touched and has
            // to survive the update, as the last value in the checked string shows.
            Model.Manutencao.Sac_SolicitacaoDownload lida = solicitacoes.buscaPorId(4401);
            lida.situacao = 2;
            lida.dtconcluido = new DateTime(2026, 5, 6);
            lida.conteudoarquivodownload = Encoding.UTF8.GetBytes("zip");
            solicitacoes.AtualizarRegistro(lida);
            Assert.Equal("2 2026-05-06 00:00:00 zip 9", Banco.valor("select situacao || ' ' || dtconcluido || ' ' || convert_from(conteudoarquivodownload, 'UTF8') || ' ' || codigousuario from manutencao.sac_solicitacaodownload where id = 4401"));
            Assert.Null(solicitacoes.buscaPorId(4402));
        }
    }
}
