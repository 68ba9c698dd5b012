/*
 * Exercise the pre-export queue, which turns a header row and its composition rows into report
 * PDFs, electronic document XML and text files. The queue groups or zips those files and records
 * an export with its attachments. The constructor, run before every test, recreates service 514
 * with its parameters, points the static logger at it and registers report 5201. fila and
 * documento seed queue rows with fixed grupo 5, empresa 1, filial 1 and unidade 1, and anexo reads
 * an attachment back. The last two tests cover the export tables used on delivery: attachment
 * situation, parameters, logs and updates.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Logger;
using Logger.Util;
using Model.Enums;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class PreExportacaoArquivoTests : IClassFixture<Servidores.NFSe>
    {
        /// <summary>
        /// Its Url becomes the URLEDIWS parameter of service 514.
        /// </summary>
        private readonly Servidores.NFSe nfse;

        public PreExportacaoArquivoTests(Servidores.NFSe nfse)
        {
            this.nfse = nfse;
            // Log and parameters go before the service row, so each test starts with an empty log
            // for 514.
            Banco.executa("delete from manutencao.logservico where codigoservico = 514; delete from manutencao.gerenciamentoservico_parametro where codigoservico = 514; delete from manutencao.gerenciamentoservico where codigoservico = 514");
            new Logger.BLL.GerenciamentoServico().insert(new Logger.Model.GerenciamentoServico(514) { nome = "PreExportacaoTeste", versao = "1.0" });
            // Static logger service: entries are written under code 514, which a later test counts
            // in logservico.
            Logger.Logger.service = new Service() { codigo = 514, nome = "PreExportacaoTeste" };
            Banco.executa("insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (514, 'URLEDIWS', '" + nfse.Url + "'), (514, 'NUMEROTHREAD', '2')");
            // Registers report 5201 from Fatura.rpt, the idrelatorio used by compositions that
            // should generate from it.
            RelatorioTests.gravaRelatorio(5201, "Fatura.rpt", 1);
        }

        private static void fila(long id, string colunas, string valores)
        {
            // Composition rows go before the header they point to, so reruns start from an empty
            // queue entry.
            Banco.executa("delete from arquivo.preexportacaoarquivocomposicao where idpreexportacaoarquivo = " + id + "; delete from arquivo.preexportacaoarquivo where id = " + id);
            // colunas and valores are spliced as SQL text, so string values must carry their own
            // quotes.
            Banco.executa("insert into arquivo.preexportacaoarquivo (id, dtinc, grupo, empresa, filial, unidade, " + colunas + ") values (" + id + ", now(), 5, 1, 1, 1, " + valores + ")");
        }

        private static void documento(long idFila, long id, string colunas, string valores)
        {
            // diferenciadornumero 0 and serie 1 are fixed; the NFS-e XML in the first test is
            // expected to show serie 1.
            Banco.executa("insert into arquivo.preexportacaoarquivocomposicao (idpreexportacaoarquivo, id, dtinc, grupo, empresa, filial, unidade, diferenciadornumero, serie, " + colunas + ") values (" + idFila + ", " + id + ", now(), 5, 1, 1, 1, 0, 1, " + valores + ")");
        }

        private static byte[] anexo(long idExportacao, string nomeArquivo)
        {
            return (byte[])Banco.valor("select b.conteudoarquivo from arquivo.exportacaoarquivoarquivobinario e join arquivo.arquivobinario b on b.id = e.idarquivobinario where e.idexportacaoarquivo = " + idExportacao + " and e.nomearquivo = '" + nomeArquivo + "'");
        }

        [Fact]
        public void processaFilaGeraPdfXmlETextoAgrupaOsPdfsEGravaAExportacao()
        {
            // The recipient has spaces around it and is expected trimmed in the export; agruparpdf
            // 1 and compactar 2 ask for a merged PDF and separate files.
            fila(5201, "tipodocumento, numerosequencia, tipoenvio, descricao, emaildestinatario, emailassunto, emailconteudo, identificadordownload, agruparpdf, compactar",
                "7, 123, 1, 'Fatura 123', ' cliente@exemplo.com ', 'Sua fatura', '<p>ola</p>', 'dl5201', 1, 2");
            // Report composition marked for the merged PDF, with parameter fatura=123.
            documento(5201, 52011, "tipodocumentogerar, tipodocumento, numerosequencia, idrelatorio, parametro, agruparpdf", "1, 7, 123, 5201, '[{\"nome\":\"fatura\",\"valor\":\"123\"}]', 1");
            // Electronic composition with key NFSE4567, also marked for merging and asking for
            // XML; the XML is expected to carry number 4567 and serie 1.
            documento(5201, 52012, "tipodocumentogerar, tipodocumento, numerosequencia, emissaoeletronica, chaveacesso, finalidadexml, agruparpdf", "3, 10, 4567, 1, 'NFSE4567', 1, 1");
            // Composition expected to produce the EDI text file from the same report.
            documento(5201, 52013, "tipodocumentogerar, tipodocumento, numerosequencia, idrelatorio, parametro", "4, 7, 123, 5201, '[{\"nome\":\"fatura\",\"valor\":\"123\"}]'");

            new BLL.Arquivo.PreExportacaoArquivo().ProcessaFilaPreExportacaoArquivo();
            // The pass may finish in background workers, so the header's situation is polled for
            // up to 60 seconds.
            for (int i = 0; i < 600 && Convert.ToInt32(Banco.valor("select situacao from arquivo.preexportacaoarquivo where id = 5201")) != (int)SituacaoPreDocumento.Gerado; i++) Thread.Sleep(100);

            // Three compositions summing to three times Gerado.
            Assert.Equal((long)SituacaoPreDocumento.Gerado * 3, Convert.ToInt64(Banco.valor("select sum(situacao) from arquivo.preexportacaoarquivocomposicao where idpreexportacaoarquivo = 5201")));
            long idExportacao = Convert.ToInt64(Banco.valor("select idexportacaoarquivo from arquivo.preexportacaoarquivo where id = 5201 and situacao = 2"));
            // The export's descricao is expected to hold the queue's subject, not the queue's own
            // descricao.
            Assert.Equal("1|cliente@exemplo.com|Sua fatura|<p>ola</p>|7|123|5", Banco.valor("select concat_ws('|', tipoenvio, emaildestinatario, descricao, emailconteudo, tipodocumento, numerosequencia, grupo) from arquivo.exportacaoarquivo where id = " + idExportacao));
            // Three attachments: the merged PDF, the text file named with the number and a
            // 12-digit suffix, and the XML named after the key.
            Assert.Matches("^Documentos.pdf,EDI_123_[0-9]{12}.txt,NFSE4567-nfse.xml$", (string)Banco.valor("select string_agg(nomearquivo, ',' order by nomearquivo) from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo = " + idExportacao));
            // The two compositions marked agruparpdf end up as one two-page document.
            Assert.Equal(2, new PdfReader(anexo(idExportacao, "Documentos.pdf")).NumberOfPages);
            Assert.Contains("<Numero>4567</Numero><Serie>1</Serie>", Encoding.UTF8.GetString(anexo(idExportacao, "NFSE4567-nfse.xml")));
            string texto = (string)Banco.valor("select nomearquivo from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo = " + idExportacao + " and nomearquivo like 'EDI%'");
            // The text file's last line is the number 123.
            Assert.EndsWith("\r\n123", Encoding.UTF8.GetString(anexo(idExportacao, texto)));
        }

        [Fact]
        public void filaCompactadaReaproveitaPdfJaGeradoEZipaComOXmlGuardado()
        {
            // Two stored XMLs share key CTE55; the zip is expected to hold the one with the higher
            // sequence.
            Banco.executa("delete from public.xmldocumentoeletronico where grupo = 5 and chaveacesso = 'CTE55'; insert into public.xmldocumentoeletronico (grupo, empresa, filial, sequencia, dtinc, tipoinclusao, chaveacesso, conteudoxml, cancelardocumentoidee, tipodocumento) values (5, 1, 1, 1, now(), 1, 'CTE55', '<cteProc>v1</cteProc>', 2, 6), (5, 1, 1, 2, now(), 1, 'CTE55', '<cteProc>v2</cteProc>', 2, 6)");
            var repositorio = new DAL.Repositorio.Arquivo.ArquivoBinario();
            // A one-page A4 PDF already stored, which the second composition references instead of
            // generating one from report 5299.
            var anterior = repositorio.inserir(new Model.Arquivo.ArquivoBinario { id = repositorio.sequence(), dtinc = DateTime.Now, tipoArquivo_id = 7, nomeArquivo = "anterior", extensao = "pdf", conteudoArquivo = RelatorioTests.pdf(PageSize.A4, 1) });
            fila(5202, "tipodocumento, numerosequencia, tipoenvio, ftpservidor, ftpcaminhopasta, ftpporta, ftpusuario, ftpsenha, compactar", "6, 55, 3, 'ftp.exemplo', '/entrada', '21', 'u', 's', 1");
            documento(5202, 52021, "tipodocumentogerar, tipodocumento, numerosequencia, idrelatorio, parametro, chaveacesso, finalidadexml", "3, 6, 55, 5201, '[]', 'CTE55', 1");
            // idarquivobinariopdf points at the stored PDF, whose name anterior appears in the zip
            // as anterior.pdf.
            documento(5202, 52022, "tipodocumentogerar, tipodocumento, numerosequencia, idrelatorio, idarquivobinariopdf", "1, 6, 56, 5299, " + anterior.id);

            new BLL.Arquivo.PreExportacaoArquivo().TestProcessaFilaPreExportacaoArquivo();

            long idExportacao = Convert.ToInt64(Banco.valor("select idexportacaoarquivo from arquivo.preexportacaoarquivo where id = 5202 and situacao = 2"));
            Assert.Equal("3|ftp.exemplo|/entrada|21|u|s", Banco.valor("select concat_ws('|', tipoenvio, ftpservidor, ftpcaminhopasta, ftpporta, ftpusuario, ftpsenha) from arquivo.exportacaoarquivo where id = " + idExportacao));
            // compactar 1 yields a single attachment named
            // DOC<tipodocumento>_<numerosequencia>.zip, here DOC6_55.zip.
            Assert.Equal("DOC6_55.zip", Banco.valor("select string_agg(nomearquivo, ',') from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo = " + idExportacao));
            using (var zip = new ZipArchive(new MemoryStream(anexo(idExportacao, "DOC6_55.zip"))))
            {
                // Entry order is checked as stored, not sorted: generated PDF, XML, then the
                // reused PDF.
                Assert.Equal(new[] { "CT-e_55-CTE55.pdf", "CTE55-cte.xml", "anterior.pdf" }, zip.Entries.Select(e => e.FullName).ToArray());
                using (var leitor = new StreamReader(zip.GetEntry("CTE55-cte.xml").Open())) Assert.Equal("<cteProc>v2</cteProc>", leitor.ReadToEnd());
            }
        }

        [Fact]
        public void documentoComProblemaDeixaAFilaSemExportacao()
        {
            fila(5203, "tipodocumento, numerosequencia, tipoenvio, diretorioexportacao", "6, 77, 2, '/saida'");
            // Report 5299 is not the one the constructor registers. The next composition asks for
            // the XML of key SEMXML, which has no stored XML.
            documento(5203, 52031, "tipodocumentogerar, tipodocumento, numerosequencia, idrelatorio, parametro", "1, 6, 77, 5299, '[]'");
            documento(5203, 52032, "tipodocumentogerar, tipodocumento, numerosequencia, chaveacesso, finalidadexml", "2, 6, 77, 'SEMXML', 1");

            new BLL.Arquivo.PreExportacaoArquivo().TestProcessaFilaPreExportacaoArquivo();

            // With a failed composition the header gets situation 3 and no export id.
            Assert.Equal("3|", Banco.valor("select concat_ws('|', situacao, coalesce(idexportacaoarquivo::text, '')) from arquivo.preexportacaoarquivo where id = 5203"));
            // Both compositions end in situation 3, and only the XML one carries the observation.
            Assert.Equal("3|3|Não foi encontrado o xml", Banco.valor("select string_agg(situacao::text, '|' order by id) || '|' || max(observacao) filter (where id = 52032) from arquivo.preexportacaoarquivocomposicao where idpreexportacaoarquivo = 5203"));
        }

        [Fact]
        public void exportacaoQueNaoSeGravaDeixaAFilaComProblema()
        {
            // Unlike the previous test, the XML exists, so the composition itself can be
            // generated.
            Banco.executa("delete from public.xmldocumentoeletronico where grupo = 5 and chaveacesso = 'CTE58'; insert into public.xmldocumentoeletronico (grupo, empresa, filial, sequencia, dtinc, tipoinclusao, chaveacesso, conteudoxml, cancelardocumentoidee, tipodocumento) values (5, 1, 1, 3, now(), 1, 'CTE58', '<cteProc>v1</cteProc>', 2, 6)");
            fila(5204, "tipodocumento, numerosequencia, tipoenvio, diretorioexportacao, identificadordownload, agruparpdf, compactar", "6, 58, 2, '/saida', 'dl5204', 1, 2");
            documento(5204, 52041, "tipodocumentogerar, tipodocumento, numerosequencia, chaveacesso, finalidadexml", "2, 6, 58, 'CTE58', 1");

            new BLL.Arquivo.PreExportacaoArquivo().TestProcessaFilaPreExportacaoArquivo();

            // The header still ends in situation 3 without an export id, because the export is not
            // saved.
            Assert.Equal("3|", Banco.valor("select concat_ws('|', situacao, coalesce(idexportacaoarquivo::text, '')) from arquivo.preexportacaoarquivo where id = 5204"));
            // That failure must not surface as a NullReferenceException logged under service 514.
            Assert.Equal(0L, Banco.valor("select count(*) from manutencao.logservico where codigoservico = 514 and contexto like 'System.NullReferenceException%'"));
        }

        [Fact]
        public void entregaDaExportacaoListaMarcaParametrosERegistraLog()
        {
            // Minimal export row shared by the delivery checks below.
            long id = Convert.ToInt64(Banco.valor("insert into arquivo.exportacaoarquivo (tipoinclusao, emailenviaurlanexo, envioarquivook, obrigatorioanexoemail, bloqueado, emailfinalidadeenvio, wstipoclient, grupo) values (2, 2, 2, 0, 2, 0, 3, 5) returning id"));
            // Three attachments: 9001 and 9002 in situation 0, 9003 already in 2.
            Banco.executa("insert into arquivo.exportacaoarquivoarquivobinario (idexportacaoarquivo, idarquivobinario, dtinc, situacao, nomearquivo) values (" + id + ", 9001, now(), 0, 'a.pdf'), (" + id + ", 9002, now(), 0, 'b.xml'), (" + id + ", 9003, now(), 2, 'c.txt')");
            Banco.executa("insert into arquivo.exportacaoarquivoparametro (idexportacaoarquivo, nome, valor) values (" + id + ", 'pasta', '/x'), (" + id + ", 'usuario', 'u')");

            // Marks 9001 as sent elsewhere; the test expects situation 1 and a dtenvio.
            new BLL.Arquivo.ExportacaoArquivoArquivoBinario().atualizaSituacao(id, 9001, SituacaoExportacaoArquivo.ENVIADO_PARA_OUTRO_LOCAL);
            var pendentes = new BLL.Arquivo.ExportacaoArquivoArquivoBinario().buscaTodosPorIdExportacao(id);
            var parametros = new BLL.Arquivo.ExportacaoArquivoParametro().buscaTodosPorIdExportacao(id);
            new BLL.Arquivo.ExportacaoArquivoLog().incluiLog(id, "enviado por e-mail");

            // Only b.xml remains pending: 9001 was just marked and 9003 was already in situation
            // 2.
            Assert.Equal(new[] { "b.xml" }, pendentes.Select(x => x.nomeArquivo).ToArray());
            Assert.Equal("1|true", Banco.valor("select situacao || '|' || (dtenvio is not null) from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo = " + id + " and idarquivobinario = 9001"));
            Assert.Equal(new[] { "pasta=/x", "usuario=u" }, parametros.Select(x => x.nome + "=" + x.valor).OrderBy(x => x).ToArray());
            // incluiLog stamps dtinc itself.
            Assert.Equal(1L, Banco.valor("select count(*) from arquivo.exportacaoarquivolog where idexportacaoarquivo = " + id + " and mensagem = 'enviado por e-mail' and dtinc is not null"));
        }

        [Fact]
        public void exportacaoMarcadaComoEnviadaPeloObjetoDoChamador()
        {
            long id = Convert.ToInt64(Banco.valor("insert into arquivo.exportacaoarquivo (tipoinclusao, emailenviaurlanexo, envioarquivook, obrigatorioanexoemail, bloqueado, emailfinalidadeenvio, wstipoclient, grupo) values (2, 2, 2, 0, 2, 0, 3, 5) returning id"));

            // The model has only id, grupo, envioArquivoOk and dtEnvio set; alterar is expected to
            // return true and write those two fields.
            bool alterado = new DAL.Repositorio.Arquivo.ExportacaoArquivo().alterar(new Model.Arquivo.ExportacaoArquivo() { id = id, grupo = 5, envioArquivoOk = 1, dtEnvio = new DateTime(2026, 12, 13, 10, 30, 0) });

            Assert.True(alterado);
            // dtenvio cast to text shows the given timestamp to the second.
            Assert.Equal("1|2026-12-13 10:30:00", Banco.valor("select envioarquivook || '|' || dtenvio from arquivo.exportacaoarquivo where id = " + id));
        }
    }
}
