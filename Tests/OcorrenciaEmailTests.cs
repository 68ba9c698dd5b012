/*
 * Exercise the occurrence e-mail queue against the shared database. Each test resets the rows it
 * uses, seeds configurations with configura and pending e-mails with enfileira, and runs a
 * BLL.GeracaoEmailOcorrencia pass. It then reads the outcome back through situacao and direct
 * queries on the export tables. {? PARAM column} placeholders take values from the queued row and
 * {? QUERY column} from the configured query's single result row. Links under the registered base
 * are replaced by tokenised ones, and attachments become one zip or separate files depending on
 * compactar.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class OcorrenciaEmailTests : IClassFixture<ServidoresExportacao>
    {
        /// <summary>
        /// Shared by the whole class; its criptografia Url is both the start of links to rewrite
        /// and the start of the rewritten ones.
        /// </summary>
        private readonly ServidoresExportacao servidores;

        public OcorrenciaEmailTests(ServidoresExportacao servidores)
        {
            this.servidores = servidores;
            // Runs before every test, since xUnit builds a new instance per test. URLIXLANOR and
            // URLIXLANORANONIMO together match the start of the link the first test expects
            // rewritten, and NUMEROTHREAD 2 sets the batch size the third test relies on.
            ServidoresExportacao.registraServico(962, "URLIXLANOR", servidores.criptografia.Url, "URLIXLANORANONIMO", "/anonimo", "NUMEROTHREAD", "2");
        }

        /// <summary>
        /// Replaces the configuration of grupo for occurrence 5 of document type 57, empresa 1.
        /// Quotes in query are doubled so it survives as an SQL literal. dtInativo is spliced in as
        /// SQL text, so callers pass "null" or an expression such as now() - interval '1 day'.
        /// </summary>
        private static void configura(int grupo, string query, int ativo, string dtInativo)
        {
            Banco.executa("delete from public.ocorrenciaemailconfiguracao where grupo = " + grupo);
            Banco.executa("insert into public.ocorrenciaemailconfiguracao (grupo, empresa, ocorrencia, tipodocumento, emailquery, ativoinativo, dtinativo) values ("
                + grupo + ", 1, 5, 57, '" + query.Replace("'", "''") + "', " + ativo + ", " + dtInativo + ")");
        }

        /// <summary>
        /// A pending e-mail of occurrence 5 on document 57/grupo/1234 (filial 2, unidade 3) with the
        /// files given (name, content, ...) to attach; returns its id.
        /// </summary>
        private static long enfileira(int grupo, string assunto, string conteudo, int compactar, params string[] arquivos)
        {
            // Drops attachment links of earlier e-mails of this grupo so reruns don't pile them
            // up; those older e-mails are moved out of the pending states by each test's opening
            // update.
            Banco.executa("delete from public.ocorrenciafilaemailarquivobinario where idocorrenciafilaemail in (select id from public.ocorrenciafilaemail where grupo = " + grupo + ")");
            // The row keeps the table's default situation, which the batching test expects to read
            // as "1" while untouched. enviarcomprovante is 1 when files are given and 2 otherwise,
            // and grupodocumentoorigem repeats grupo so configured queries can filter on it.
            long id = (long)Banco.valor("insert into public.ocorrenciafilaemail (grupo, empresa, ocorrencia, tipodocumentoorigem, grupodocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem, numerosequenciadocumentoorigem, emaildestinatario, emailassunto, emailconteudo, enviarcomprovante, compactararquivo) values ("
                + grupo + ", 1, 5, 57, " + grupo + ", 2, 3, 1234, 'cliente@acme', '" + assunto + "', '" + conteudo + "', " + (arquivos.Length > 0 ? 1 : 2) + ", " + compactar + ") returning id");
            // arquivos holds name, content pairs; with an odd length the last name has no content
            // at arquivos[i + 1].
            for (int i = 0; i < arquivos.Length; i += 2)
            {
                // Derived ids keep each e-mail's files apart: e-mail 57 with two files gets 570
                // and 571, which stays unique for up to ten files per e-mail.
                long idArquivo = id * 10 + i / 2;
                // Clears a binary stored under the same derived id by an earlier run so the insert
                // below does not collide with it.
                Banco.executa("delete from arquivo.arquivobinario where id = " + idArquivo);
                Banco.executa("insert into arquivo.arquivobinario (id, dtinc, tipoarquivo, nomearquivo, extensao, conteudoarquivo) values (" + idArquivo + ", now(), 7, '" + arquivos[i] + "', 'pdf', convert_to('" + arquivos[i + 1] + "', 'UTF8'))");
                Banco.executa("insert into public.ocorrenciafilaemailarquivobinario (idocorrenciafilaemail, idarquivobinario) values (" + id + ", " + idArquivo + ")");
            }
            return id;
        }

        private static string situacao(long id)
        {
            // concat_ws skips a null logenvio, so a sent item reads as just its situation, "3",
            // and a failed one as situation, pipe and the JSON log.
            return (string)Banco.valor("select concat_ws('|', situacaoemail, logenvio) from public.ocorrenciafilaemail where id = " + id);
        }

        [Fact]
        public void processaFilaFazOEmailComAConsultaOLinkCriptografadoEOsComprovantesZipados()
        {
            // Moves leftovers in situations 1 and 2 to 4 so this pass only picks up the item
            // queued below.
            Banco.executa("update public.ocorrenciafilaemail set situacaoemail = 4 where situacaoemail in (1, 2)");
            // The query reads the queued row: number 1234 doubled gives 2468, and the where clause
            // keeps a row only because enfileira sets grupodocumentoorigem to 621.
            configura(621, "select 'ACME' as cliente, {? PARAM numerosequenciadocumentoorigem}::int * 2 as dobro where {? PARAM grupodocumentoorigem} = 621", 1, "null");
            string link = servidores.criptografia.Url + "/anonimo/rel/7?via=2";
            long id = enfileira(621, "Ocorrência {? PARAM ocorrencia} da nota {? PARAM numerosequenciadocumentoorigem}",
                "Cliente {? QUERY cliente}: veja " + link + " e {? QUERY dobro}", 1, "canhoto", "um", "foto", "dois");

            new BLL.GeracaoEmailOcorrencia().ProcessaFilaExportacao();

            // Each task frees its slot before saving the item's final state, so that save may land
            // just after ProcessaFilaExportacao returns.
            for (int i = 0; i < 50 && situacao(id) == "2"; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("3", situacao(id));
            string exportacao = " from arquivo.exportacaoarquivo e where e.id = (select idexportacaoarquivo from public.ocorrenciafilaemail where id = " + id + ")";
            // Subject placeholders are filled from the queued row (ocorrencia 5, number 1234), and
            // the export takes the origin document's grupo 621, filial 2 and unidade 3, with
            // descricao OCORRENCIA.
            Assert.Equal("1|OCORRENCIA|cliente@acme|Ocorrência 5 da nota 1234|621|2|3", Banco.valor("select concat_ws('|', e.tipoenvio, e.descricao, e.emaildestinatario, e.emailassunto, e.grupo, e.filial, e.unidade)" + exportacao));
            // The link is expected as Url + /web/u/ + its token, while ACME and 2468 come from the
            // configured query.
            Assert.Equal("Cliente ACME: veja " + servidores.criptografia.Url + "/web/u/" + Servidores.CriptografiaUrl.token(link) + " e 2468", Banco.valor("select e.emailconteudo" + exportacao));
            string anexo = " from arquivo.exportacaoarquivoarquivobinario b join arquivo.arquivobinario a on a.id = b.idarquivobinario where b.idexportacaoarquivo = (select e.id" + exportacao + ")";
            // With compactar 1 both files become one attachment named Comprovante_<number>_<e-mail
            // id>.zip, stored with the document's grupo, filial and unidade.
            Assert.Equal("Comprovante_1234_" + id + ".zip|zip|621|2|3", Banco.valor("select string_agg(concat_ws('|', b.nomearquivo, a.extensao, a.grupo, a.filial, a.unidade), ',')" + anexo));
            using (var zip = new ZipArchive(new MemoryStream((byte[])Banco.valor("select a.conteudoarquivo" + anexo))))
            {
                // Entries are sorted so the check doesn't depend on zip order; each name gains
                // .pdf from the stored extensao.
                Assert.Equal(new[] { "canhoto.pdf=um", "foto.pdf=dois" }, zip.Entries.Select(x => x.FullName + "=" + new StreamReader(x.Open(), Encoding.UTF8).ReadToEnd()).OrderBy(x => x));
            }
        }

        [Fact]
        public void itemSemConfiguracaoAtivaOuSemResultadoFicaComExcecaoEOsOutrosSeguem()
        {
            Banco.executa("update public.ocorrenciafilaemail set situacaoemail = 4 where situacaoemail in (1, 2)");
            Banco.executa("delete from public.ocorrenciaemailconfiguracao where grupo = 622");
            long semConfiguracao = enfileira(622, "a", "b", 2);
            // Inactive case: ativoinativo 2 with a dtinativo already passed.
            configura(623, "select 1 as um", 2, "now() - interval '1 day'");
            long inativa = enfileira(623, "a", "b", 2);
            configura(624, "select 1 as um where false", 1, "null");
            long semResultado = enfileira(624, "a", "b", 2);
            // ativoinativo 2 but dtinativo still ahead, which the test expects to be processed
            // like an active configuration.
            configura(625, "select 1 as um", 2, "now() + interval '1 day'");
            string outroLink = "http://outro.servidor/anonimo/x";
            // The unknown parameter is expected to stay as written, and the known column never
            // filled in the row to become empty. outroLink is on another host and is expected
            // unchanged.
            long semZip = enfileira(625, "{? PARAM desconhecido}{? PARAM cnpjcpfcodigoemissordocumentoorigem}", "ver " + outroLink, 2, "a", "A", "b", "B");

            // Results are read right after this call with no polling, so the test relies on
            // TestProcessaFilaExportacao finishing every item before it returns.
            new BLL.GeracaoEmailOcorrencia().TestProcessaFilaExportacao();

            // Each failure ends in situation 4 with a JSON log under key 999 naming the cause,
            // while the remaining items still go through.
            Assert.Equal("4|{ \"999\" : \"Erro ao buscar configuração, nenhuma configuração encontrada\"}", situacao(semConfiguracao));
            Assert.Equal("4|{ \"999\" : \"Erro ao buscar configuração, configuração inativa\"}", situacao(inativa));
            Assert.Equal("4|{ \"999\" : \"Erro ao executar a query, nenhum resultado foi encontrado\"}", situacao(semResultado));
            Assert.Equal("3", situacao(semZip));
            string exportacao = "(select idexportacaoarquivo from public.ocorrenciafilaemail where id = " + semZip + ")";
            Assert.Equal("{? PARAM desconhecido}|ver " + outroLink, Banco.valor("select concat_ws('|', emailassunto, emailconteudo) from arquivo.exportacaoarquivo where id = " + exportacao));
            // With compactar 2 the files stay separate, each named from nomearquivo plus .pdf.
            Assert.Equal("a.pdf,b.pdf", Banco.valor("select string_agg(nomearquivo, ',' order by nomearquivo) from arquivo.exportacaoarquivoarquivobinario where idexportacaoarquivo = " + exportacao));
            // The queue's attachment links are still there after the e-mail is exported.
            Assert.Equal(2, new BLL.OcorrenciaFilaEmailArquivoBinario().buscaTodosPorId(semZip).Count);
        }

        [Fact]
        public void chamadaEntreDoisLotesVoltaSemProcessarAFila()
        {
            Banco.executa("update public.ocorrenciafilaemail set situacaoemail = 4 where situacaoemail in (1, 2)");
            Banco.executa("delete from public.ocorrenciaemailconfiguracao where grupo = 627");
            long[] ids = { enfileira(627, "a", "b", 2), enfileira(627, "a", "b", 2), enfileira(627, "a", "b", 2) };
            var geracao = new BLL.GeracaoEmailOcorrencia();

            // NUMEROTHREAD is 2: the first two items (no configuration, so they fail at once) make
            // the first batch, and the pass then waits two seconds before fetching the third.
            var passagem = System.Threading.Tasks.Task.Run(() => geracao.ProcessaFilaExportacao());
            // Waits up to 0.8 s for the first batch. Only the first character is compared, since a
            // failed item carries its log after the pipe.
            for (int i = 0; i < 40 && (situacao(ids[0])[0] != '4' || situacao(ids[1])[0] != '4'); i++) System.Threading.Thread.Sleep(20);
            // This call lands while the background pass is between batches and is expected to
            // return without touching the queue.
            geracao.ProcessaFilaExportacao();

            // The third item still holds its initial situation, so the second call left it alone.
            Assert.Equal("1", situacao(ids[2]));
            passagem.Wait();
            // The background pass may save the third item's final state just after it returns.
            for (int i = 0; i < 50 && situacao(ids[2]) == "2"; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("4|{ \"999\" : \"Erro ao buscar configuração, nenhuma configuração encontrada\"}", situacao(ids[2]));
        }

        [Fact]
        public void colunasDaConsultaSemGravarNada()
        {
            Banco.executa("delete from public.ocorrenciaemailconfiguracao where grupo = 626");

            // colunasSQL is expected to report the statement's result column names, aliases
            // applied, without keeping the insert.
            List<string> colunas = new BLL.OcorrenciaEmailConfiguracao().colunasSQL("insert into public.ocorrenciaemailconfiguracao (grupo, empresa, ocorrencia, tipodocumento) values (626, 1, 5, 57) returning grupo, emailquery as consulta");

            Assert.Equal(new[] { "grupo", "consulta" }, colunas);
            // count(*) comes back as a long; zero shows the insert left no row.
            Assert.Equal(0L, Banco.valor("select count(*) from public.ocorrenciaemailconfiguracao where grupo = 626"));
        }
    }
}
