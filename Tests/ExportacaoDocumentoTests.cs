/*
 * Runs scheduled document exports end to end: ExecutaExportacao takes a document's schedule and a
 * time slot, names the file from the document's pattern and sequence, gets the file from a report
 * engine (RPT through WebRPT, or Latromi for tipo 2), and records one status per destination, each
 * with a queued export file that shares one stored binary. ServidoresExportacao starts the
 * link-encryption and WebRPT stubs once for the class, and each test's constructor registers
 * service 961 pointing at them. gravaDocumento, gravaDestino and gravaStatusComLote77 build a
 * document, its destinations and an earlier status with ids and groups derived from the test's id,
 * so each test works on its own rows. EDI lots made by a generation are kept or removed depending
 * on whether it succeeded and whether the lot was reused.
 */
using System;
using System.IO;
using System.Text;
using BLL.Service.PelvivioExportacaoDocumento;
using iTextSharp.text.pdf;
using Model.Service;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The link-encryption and WebRPT replacements, started once for the export and e-mail tests.
    /// </summary>
    public class ServidoresExportacao : IDisposable
    {
        /// <summary>
        /// Both stubs start when the fixture is built; xUnit creates it once for the test class and
        /// disposes it after the last test.
        /// </summary>
        public readonly Servidores.CriptografiaUrl criptografia = new Servidores.CriptografiaUrl();
        public readonly Servidores.WebRPT webRPT = new Servidores.WebRPT();

        public void Dispose()
        {
            criptografia.Dispose();
            webRPT.Dispose();
        }

        /// <summary>
        /// Registers the service codigo with the parameters given (name, value, ...) and makes it
        /// the running service.
        /// </summary>
        public static void registraServico(int codigo, params string[] nomeValor)
        {
            // All earlier parameters of the service are removed, so a second call replaces the set
            // rather than adding to it.
            Banco.executa("delete from manutencao.gerenciamentoservico_parametro where codigoservico = " + codigo);
            Banco.executa("insert into manutencao.gerenciamentoservico (codigoservico, nome) values (" + codigo + ", 'Servico" + codigo + "') on conflict do nothing");
            // nomeValor holds name, value pairs; an odd count would read past the end at i + 1.
            for (int i = 0; i < nomeValor.Length; i += 2)
            {
                Banco.executa("insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (" + codigo + ", '" + nomeValor[i] + "', '" + nomeValor[i + 1] + "')");
            }
            Logger.Logger.service = new Logger.Util.Service() { codigo = codigo, nome = "Servico" + codigo };
        }

        /// <summary>
        /// The content stream of the first page, where the texts written stand as they are.
        /// </summary>
        public static string textoPdf(byte[] pdf)
        {
            // ISO-8859-1 maps each byte to one character, so ASCII text drawn on the page can be
            // found with Contains.
            return Encoding.GetEncoding("ISO-8859-1").GetString(new PdfReader(pdf).GetPageContent(1));
        }
    }

    [Collection("banco")]
    public class ExportacaoDocumentoTests : IClassFixture<ServidoresExportacao>
    {
        private static readonly DateTime horario = new DateTime(2026, 1, 15, 8, 0, 0);
        private readonly ServidoresExportacao servidores;

        public ExportacaoDocumentoTests(ServidoresExportacao servidores)
        {
            this.servidores = servidores;
            // URLIXLANOR and URLIXLANORANONIMO together form the download link, the stub URL
            // followed by /anonimo and the file name, as the Latromi test shows. URLWEBRPT ends in
            // a slash because WebRPT.asmx is appended directly to it.
            ServidoresExportacao.registraServico(961, "URLIXLANOR", servidores.criptografia.Url, "URLIXLANORANONIMO", "/anonimo", "URLWEBRPT", servidores.webRPT.Url + "/");
        }

        /// <summary>
        /// Export document id (grupo 600 + id % 100) with one schedule (same id) holding the
        /// parameters (name, value, ...), and report id with one upload (id * 10 + 1).
        /// </summary>
        private static void gravaDocumento(long id, int tipo, string nomeArquivo, int geraEdi, string usuario, params string[] parametros)
        {
            // E.g. 6101 gives grupo 601, so lots and sequences of different tests stay apart.
            string grupo = (600 + id % 100).ToString();
            // Deletes from the status parameters up to the document, its report and lots, clearing
            // anything an earlier run of this test left.
            Banco.executa("delete from public.exportacaodocumentodestinohorariostatusparametro where idexportdocdesthorstat in (select s.id from public.exportacaodocumentodestinohorariostatus s where s.idexportacaodocumentohorario = " + id + ")");
            Banco.executa("delete from public.exportacaodocumentodestinohorariostatus where idexportacaodocumentohorario = " + id);
            Banco.executa("delete from public.exportacaodocumentodestinoparametro where idexportacaodocumentodestino in (select d.id from public.exportacaodocumentodestino d where d.idexportacaodocumento = " + id + ")");
            Banco.executa("delete from public.exportacaodocumentodestino where idexportacaodocumento = " + id);
            Banco.executa("delete from public.exportacaodocumentohorarioparametro where idexportacaodocumentohorario = " + id);
            Banco.executa("delete from public.exportacaodocumentohorario where id = " + id);
            Banco.executa("delete from public.exportacaodocumento where id = " + id);
            Banco.executa("delete from arquivo.relatorioupload where idrelatorio = " + id + "; delete from arquivo.relatorio where id = " + id);
            Banco.executa("delete from public.loteexportacaoedi_registro where grupo = " + grupo + "; delete from public.loteexportacaoedi where grupo = " + grupo);
            // The report file name Relatorio{id}.rpt is what the WebRPT stub echoes into the PDF.
            Banco.executa("insert into arquivo.relatorio (id, autor, tipodocumento, nomerelatorio, ediexportacao, dtinc) values (" + id + ", 1, 7, 'Relatorio" + id + ".rpt', 2, now())");
            // One upload with id id * 10 + 1, e.g. 61071, the idRelatorioUpload a generation
            // reports.
            Banco.executa("insert into arquivo.relatorioupload (id, idrelatorio, sequencia, conteudoarquivo, dtinc, ativo, codigousuario) values (" + (id * 10 + 1) + ", " + id + ", 1, convert_to('modelo', 'UTF8'), now(), 1, 1)");
            // sequenciaarquivo starts at 4, so the first generation's {SEQUENCIA} is 5; usuario is
            // inserted as SQL text so a test can pass null.
            Banco.executa("insert into public.exportacaodocumento (id, grupo, empresa, filial, unidade, descricao, tipoexportacao, idrelatorio, tipoarquivo, nomearquivo, sequenciaarquivo, geraedi, usuarioinclusao) values ("
                + id + ", " + grupo + ", 1, 2, 3, 'Documento " + id + "', " + tipo + ", " + id + ", 'EDI', '" + nomeArquivo + "', 4, " + geraEdi + ", " + usuario + ")");
            Banco.executa("insert into public.exportacaodocumentohorario (id, idexportacaodocumento) values (" + id + ", " + id + ")");
            for (int i = 0; i < parametros.Length; i += 2)
            {
                // Parameter ids id * 10 + i and order i / 2 + 1, e.g. for 6101: 61010 with order 1
                // and 61012 with order 2.
                Banco.executa("insert into public.exportacaodocumentohorarioparametro (id, idexportacaodocumentohorario, ordem, nome, valor) values (" + (id * 10 + i) + ", " + id + ", " + (i / 2 + 1) + ", '" + parametros[i] + "', '" + parametros[i + 1] + "')");
            }
        }

        private static void gravaDestino(long id, long idDocumento, int tipo, string colunas, string valores)
        {
            // colunas and valores start with a comma so they extend the fixed column and value
            // lists, and must list the same number of items.
            Banco.executa("insert into public.exportacaodocumentodestino (id, idexportacaodocumento, tipo" + colunas + ") values (" + id + ", " + idDocumento + ", " + tipo + valores + ")");
        }

        /// <summary>
        /// EDI lot 77 of the document's group and a status of the document's schedule (same id),
        /// destination id * 10 + 1, that reuses it.
        /// </summary>
        private static void gravaStatusComLote77(long id, string nomeArquivo)
        {
            // Lot 77 exists before the status so regeneration has a lot to reuse.
            long grupo = 600 + id % 100;
            Banco.executa("insert into public.loteexportacaoedi (grupo, empresa, sequencia, filial, unidade, usuarioinclusao, tamanhoarquivo, ediexportacao, origem, tipogeracao, situacao) values (" + grupo + ", 1, 77, 2, 3, 7, 0, 0, 3, 1, 1)");
            // The destination id * 10 + 1 matches the one each test creates with gravaDestino;
            // situacao, regerar and visualizado are all 2.
            Banco.executa("insert into public.exportacaodocumentodestinohorariostatus (id, dtinc, dthoraexecucao, idexportacaodocumentodestino, idexportacaodocumentohorario, nomearquivo, grupoloteexportacaoedi, idloteexportacaoedi, situacaoarquivo, regerar, visualizado) values ("
                + id + ", now(), '2026-01-15 08:00', " + (id * 10 + 1) + ", " + id + ", '" + nomeArquivo + "', " + grupo + ", 77, 2, 2, 2)");
        }

        private static void executa(long id, DateTime slot, bool naoExecutado)
        {
            // The document and schedule are loaded fresh each time, so values an earlier run
            // wrote, like the sequence, are seen.
            new ExecutaExportacao().Executar(new Horario() { dataHora = slot }, new DAL.Repositorio.ExportacaoDocumento().get(id),
                new DAL.Repositorio.ExportacaoDocumentoHorario().get(id), naoExecutado, slot);
        }

        private static object valor(string sql)
        {
            return Banco.valor(sql);
        }

        [Fact]
        public void executaHorarioDeRelatorioEFilaUmEnvioPorDestino()
        {
            // Pattern with {SEQUENCIA} and {DATA}; geraedi 1 makes a lot, which the parameter lote
            // refers to through {LOTE}.
            gravaDocumento(6101, 1, "REL{SEQUENCIA}_{DATA}.pdf", 1, "7", "cliente", "ACME", "lote", "L{LOTE}");
            gravaDestino(61011, 6101, 1, ", emaildestinatario, emailassunto, emailtexto, emailmodoenvioanexo", ", 'cliente@acme', 'Arquivo {NOMEARQUIVO}', 'Segue {nomearquivo} de {DATA}', 1");
            gravaDestino(61012, 6101, 2, ", diretoriodestino", ", '/saida/acme'");
            // Destination types 1, 2 and 5 carry e-mail, directory and web-service settings; the
            // web-service one also gets a parameter with placeholders.
            gravaDestino(61013, 6101, 5, ", wsurlenvio, wsmetodoenvio", ", 'http://parceiro/api', 2");
            Banco.executa("insert into public.exportacaodocumentodestinoparametro (id, idexportacaodocumentodestino, nome, valor) values (61013, 61013, 'arquivo', '{NOMEARQUIVO}-{LOTE}')");

            executa(6101, horario, false);

            // The sequence advanced once, from 4 to 5, so the name is REL5_ followed by the slot's
            // date as eight digits.
            Assert.Equal(5, valor("select sequenciaarquivo from public.exportacaodocumento where id = 6101"));
            Assert.Equal(horario, valor("select dtultimageracao from public.exportacaodocumentohorario where id = 6101"));
            // The lot created for this file; its number replaces {LOTE} below.
            long lote = (long)valor("select sequencia from public.loteexportacaoedi where grupo = 601 and nomearquivo = 'REL5_20260115.pdf'");
            string status = " from public.exportacaodocumentodestinohorariostatus s where s.idexportacaodocumentohorario = 6101";
            // Three status rows, one per destination, alike in name, situacao 1, regerar 2,
            // visualizado 1, report and upload ids, lot group and number.
            Assert.Equal("3|REL5_20260115.pdf|1|2|1|6101|61011|601|" + lote,
                valor("select count(*) || '|' || string_agg(distinct concat_ws('|', nomearquivo, situacaoarquivo, regerar, visualizado, idrelatorio, idrelatorioupload, grupoloteexportacaoedi, idloteexportacaoedi), ',')" + status));
            // The schedule parameters are copied to the status with {LOTE} resolved.
            Assert.Equal("cliente=ACME,lote=L" + lote, valor("select string_agg(distinct p.nome || '=' || p.valor, ',') from public.exportacaodocumentodestinohorariostatusparametro p where p.idexportdocdesthorstat in (select id" + status + ")"));
            // {NOMEARQUIVO} gives the name without its extension.
            Assert.Equal("5|http://parceiro/api|2|arquivo=REL5_20260115-" + lote, valor("select concat_ws('|', e.tipoenvio, e.wsurlenvio, e.wsmetodoenvio, (select p.nome || '=' || p.valor from arquivo.exportacaoarquivoparametro p where p.idexportacaoarquivo = e.id)) from arquivo.exportacaoarquivo e where e.id = (select s.idexportacaoarquivo" + status + " and s.idexportacaodocumentodestino = 61013)"));
            // {nomearquivo} in lower case is replaced like {NOMEARQUIVO}.
            Assert.Equal("Arquivo REL5_20260115|Segue REL5_20260115 de 20260115|cliente@acme", valor("select concat_ws('|', e.emailassunto, e.emailconteudo, e.emaildestinatario) from arquivo.exportacaoarquivo e where e.id = (select s.idexportacaoarquivo" + status + " and s.idexportacaodocumentodestino = 61011)"));
            Assert.Equal("/saida/acme|2|601|2|3", valor("select concat_ws('|', e.diretorioexportacao, e.tipoenvio, e.grupo, e.filial, e.unidade) from arquivo.exportacaoarquivo e where e.id = (select s.idexportacaoarquivo" + status + " and s.idexportacaodocumentodestino = 61012)"));
            // The three export files share one binary.
            Assert.Equal(1L, valor("select count(distinct b.idarquivobinario) from arquivo.exportacaoarquivoarquivobinario b where b.idexportacaoarquivo in (select s.idexportacaoarquivo" + status + ")"));
            byte[] arquivo = (byte[])valor("select a.conteudoarquivo from arquivo.arquivobinario a where a.id = (select max(b.idarquivobinario) from arquivo.exportacaoarquivoarquivobinario b where b.idexportacaoarquivo in (select s.idexportacaoarquivo" + status + "))");
            Assert.Contains("ACME", ServidoresExportacao.textoPdf(arquivo));
            // The binary carries the name without extension, pdf as extension, and the document's
            // filial and unidade.
            Assert.Equal("REL5_20260115|pdf|2|3", valor("select concat_ws('|', a.nomearquivo, a.extensao, a.filial, a.unidade) from arquivo.arquivobinario a where a.conteudoarquivo = (select conteudoarquivo from arquivo.arquivobinario where id = (select max(b.idarquivobinario) from arquivo.exportacaoarquivoarquivobinario b where b.idexportacaoarquivo in (select s.idexportacaoarquivo" + status + ")))"));
            // The last execution of the schedule is the slot itself.
            Assert.Equal(horario, new BLL.ExportacaoDocumentoDestinoHorarioStatus().buscaUltimaExecuxao(6101));
        }

        [Fact]
        public void horarioJaTratadoOuFuturoNaoGeraDeNovo()
        {
            // geraedi 2 makes no lot.
            gravaDocumento(6102, 1, "REL{SEQUENCIA}.pdf", 2, "7");
            gravaDestino(61021, 6102, 2, ", diretoriodestino", ", '/saida'");

            executa(6102, horario, false);
            // The same slot again generates nothing, so the sequence moves once and one status
            // exists.
            executa(6102, horario, false);
            DateTime futuro = DateTime.Now.AddDays(1);
            // A future slot generates nothing but is still stored as the last generation.
            executa(6102, futuro, false);

            Assert.Equal(5, valor("select sequenciaarquivo from public.exportacaodocumento where id = 6102"));
            Assert.Equal(1L, valor("select count(*) from public.exportacaodocumentodestinohorariostatus where idexportacaodocumentohorario = 6102"));
            Assert.Equal(0L, valor("select count(*) from public.loteexportacaoedi where grupo = 602"));
            // Compared within 1 ms, since the stored time may not keep every tick of the DateTime.
            Assert.Equal(futuro, (DateTime)valor("select dtultimageracao from public.exportacaodocumentohorario where id = 6102"), TimeSpan.FromMilliseconds(1));
            // A schedule with no status reports the current time.
            Assert.Equal(DateTime.Now, new BLL.ExportacaoDocumentoDestinoHorarioStatus().buscaUltimaExecuxao(6199), TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void horarioNaoExecutadoFicaCanceladoERegeradoDepoisComOsMesmosParametros()
        {
            // {DATA} inside a parameter value is resolved when the file is generated.
            gravaDocumento(6103, 1, "REL{SEQUENCIA}.pdf", 2, "7", "cliente", "ACME {DATA}");
            gravaDestino(61031, 6103, 1, ", emaildestinatario, emailassunto, emailtexto", ", 'a@b', '{NOMEARQUIVO} de {DATA}', 'texto'");
            string status = " from public.exportacaodocumentodestinohorariostatus s where s.idexportacaodocumentohorario = 6103";

            // Not executed: a status with situacao 4, regerar 1, visualizado 2 and no export file.
            executa(6103, horario, true);
            Assert.Equal("4|1|2|", valor("select concat_ws('|', situacaoarquivo, regerar, visualizado, coalesce(idexportacaoarquivo::text, ''))" + status));
            // Changing the schedule's parameters must not affect the regeneration, which uses
            // those stored with the status.
            Banco.executa("update public.exportacaodocumentohorarioparametro set valor = 'OUTRO' where idexportacaodocumentohorario = 6103");

            // Regenerates statuses marked regerar 1, such as the one above.
            new ExecutaExportacao().ExecutarRegeracao();

            // After regeneration: situacao 1, regerar 2, visualizado 1, message "Documento
            // Regerado" and a name using sequence 5.
            Assert.Equal("1|2|1|Documento Regerado|REL5.pdf", valor("select concat_ws('|', situacaoarquivo, regerar, visualizado, mensagemerro, nomearquivo)" + status + " and dthoraexecucaoregeracao is not null"));
            // The subject's {DATA} is still the original slot's date.
            Assert.Equal("REL5 de 20260115", valor("select e.emailassunto from arquivo.exportacaoarquivo e where e.id = (select s.idexportacaoarquivo" + status + ")"));
            byte[] arquivo = (byte[])valor("select a.conteudoarquivo from arquivo.arquivobinario a join arquivo.exportacaoarquivoarquivobinario b on b.idarquivobinario = a.id where b.idexportacaoarquivo = (select s.idexportacaoarquivo" + status + ")");
            // The PDF shows the parameter as first stored, with {DATA} resolved, not OUTRO.
            Assert.Contains("ACME 20260115", ServidoresExportacao.textoPdf(arquivo));
        }

        [Fact]
        public void falhaFicaComErroParaRegerarSemEnvio()
        {
            gravaDocumento(6104, 1, "REL.pdf", 2, "7");
            gravaDestino(61041, 6104, 2, ", diretoriodestino", ", '/saida'");
            var documento = new DAL.Repositorio.ExportacaoDocumento().get(6104L);
            var execucao = new ExecutaExportacao();
            execucao.VerificaModoExportacao(documento);

            // Recording an erroneous result leaves a status marked for regeneration with the error
            // and no export file, so nothing is sent.
            execucao.GravaArquivoExportacao(new Horario() { dataHora = horario }, documento, new DAL.Repositorio.ExportacaoDocumentoHorario().get(6104L),
                new ArquivoExportacao() { erro = true, erroImportacao = "Ocorreu um erro ao exportar o arquivo X", nomeArquivo = "REL.pdf" }, false, horario);

            Assert.Equal("2|1|2|Ocorreu um erro ao exportar o arquivo X|", valor("select concat_ws('|', situacaoarquivo, regerar, visualizado, mensagemerro, coalesce(idexportacaoarquivo::text, '')) from public.exportacaodocumentodestinohorariostatus where idexportacaodocumentohorario = 6104"));
            // Clears the regeneration mark so ExecutarRegeracao in another test does not pick up
            // this status.
            Banco.executa("update public.exportacaodocumentodestinohorariostatus set regerar = 2 where idexportacaodocumentohorario = 6104");
        }

        [Fact]
        public void latromiGeraEdiDoLoteEEnviaLinkCriptografado()
        {
            // Tipo 2 generates the EDI through Latromi; the e-mail text has {URL} and mode 3.
            gravaDocumento(6105, 2, "EDI{SEQUENCIA}.txt", 1, "7", "cliente", "ACME");
            gravaDestino(61051, 6105, 1, ", emaildestinatario, emailassunto, emailtexto, emailmodoenvioanexo", ", 'a@b', 'EDI', 'Baixe em {URL}', 3");
            // The next lot number for grupo 605, read ahead as max + 1 so a record can be filed
            // under the lot the run is about to create.
            long lote = Convert.ToInt64(valor("select coalesce(max(valor), 0) + 1 from public.sequencia where nome = 'loteexportacaoedi' and grupo = 605 and empresa = 1"));
            // One record of type 57 in that lot becomes the 001 line of the file.
            Banco.executa("insert into public.loteexportacaoedi_registro (grupo, empresa, sequencia, sequenciaregistro, tipodocumento, grupodocumento, numerosequenciadocumento, cancelamentoenviado) values (605, 1, " + lote + ", 1, 57, 605, 1234, 2)");

            executa(6105, horario, false);

            // Built from URLIXLANOR, URLIXLANORANONIMO and the file name.
            string link = servidores.criptografia.Url + "/anonimo/EDI5.txt";
            // Header 000 with name, grupo, empresa, filial, unidade, lot and the parameters as
            // JSON, then the record line; each line ends in CRLF.
            string esperado = "000;EDI5.txt;605;1;2;3;" + lote + ";{\"cliente\":\"ACME\"}\r\n001;1;57;605;;;;;;;;1234;\r\n";
            string status = " from public.exportacaodocumentodestinohorariostatus s where s.idexportacaodocumentohorario = 6105";
            Assert.Equal(link + "|1|" + lote, valor("select concat_ws('|', urllatromi, situacaoarquivo, idloteexportacaoedi)" + status));
            // {URL} becomes the stub's /web/u/ address with the token the stub derives from the
            // link.
            Assert.Equal("Baixe em " + servidores.criptografia.Url + "/web/u/" + Servidores.CriptografiaUrl.token(link), valor("select e.emailconteudo from arquivo.exportacaoarquivo e where e.id = (select s.idexportacaoarquivo" + status + ")"));
            Assert.Equal(esperado, Encoding.UTF8.GetString((byte[])valor("select a.conteudoarquivo from arquivo.arquivobinario a join arquivo.exportacaoarquivoarquivobinario b on b.idarquivobinario = a.id where b.idexportacaoarquivo = (select s.idexportacaoarquivo" + status + ")")));
            // The lot stores the file size in UTF-8 bytes.
            Assert.Equal((long)Encoding.UTF8.GetByteCount(esperado), valor("select tamanhoarquivo from public.loteexportacaoedi where grupo = 605 and empresa = 1 and sequencia = " + lote));
        }

        [Fact]
        public void latromiSemUsuarioGeraEComFalhaApagaOLote()
        {
            // A null usuarioinclusao must not stop the generation.
            gravaDocumento(6106, 2, "EDI.txt", 1, "null", "cliente", "ACME");
            var documento = new DAL.Repositorio.ExportacaoDocumento().get(6106L);
            var horarioDocumento = new DAL.Repositorio.ExportacaoDocumentoHorario().get(6106L);

            ArquivoExportacao arquivo = new Latromi().gerarArquivo(documento, horarioDocumento, "EDI.txt", false, horario);

            Assert.False(arquivo.erro, arquivo.erroImportacao);
            // With no records in grupo 606's lot, only the header line is written.
            Assert.Equal("000;EDI.txt;606;1;2;3;" + arquivo.idLoteExportacaoEDI + ";{\"cliente\":\"ACME\"}\r\n", Encoding.UTF8.GetString(arquivo.arquivo.ToArray()));

            // A parameter without a name cannot go into the file's parameters.
            Banco.executa("insert into public.exportacaodocumentohorarioparametro (id, idexportacaodocumentohorario, ordem) values (61069, 6106, 9)");
            // This second generation makes its own lot and removes it when it fails.
            arquivo = new Latromi().gerarArquivo(documento, horarioDocumento, "EDI.txt", false, horario);

            Assert.True(arquivo.erro);
            Assert.StartsWith("Ocorreu um erro ao exportar o arquivo ", arquivo.erroImportacao);
            Assert.Null(arquivo.idLoteExportacaoEDI);
            Assert.Null(arquivo.LinkArquivo);
            // Only the first generation's lot remains.
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = 606"));
        }

        [Fact]
        public void webRptDevolvePdfDoRelatorioComOsParametros()
        {
            // {LOTE} in a parameter is replaced by the new lot's number before the report is
            // requested.
            gravaDocumento(6107, 1, "REL.pdf", 1, "7", "cliente", "ACME", "lote", "{LOTE}");
            var documento = new DAL.Repositorio.ExportacaoDocumento().get(6107L);

            // gerarArquivo2 asks the WebRPT stub for the PDF, which holds the report name and each
            // parameter as name = value.
            ArquivoExportacao arquivo = new RPT().gerarArquivo2(documento, new DAL.Repositorio.ExportacaoDocumentoHorario().get(6107L), "REL.pdf", false, horario);

            Assert.False(arquivo.erro, arquivo.erroImportacao);
            Assert.False(arquivo.arquivoVazio);
            // 61071 is the upload made by gravaDocumento, id * 10 + 1.
            Assert.Equal(61071L, arquivo.idRelatorioUpload);
            string texto = ServidoresExportacao.textoPdf(arquivo.arquivo.ToArray());
            Assert.Contains("Relatorio6107.rpt", texto);
            Assert.Contains("lote = " + arquivo.idLoteExportacaoEDI, texto);
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = 607 and sequencia = " + arquivo.idLoteExportacaoEDI));
        }

        [Fact]
        public void webRptRegeraComOsParametrosGuardadosNoLoteDaExecucao()
        {
            // The schedule now says ATUAL while the status keeps GUARDADO.
            gravaDocumento(6109, 1, "REL.csv", 1, "7", "cliente", "ATUAL");
            gravaDestino(61091, 6109, 2, ", diretoriodestino", ", '/saida'");
            gravaStatusComLote77(6109, "REL5.csv");
            Banco.executa("insert into public.exportacaodocumentodestinohorariostatusparametro (idexportdocdesthorstat, nome, valor) values (6109, 'cliente', 'GUARDADO')");
            var status = new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus().get(6109L);

            // Regeneration reuses the status's name and lot 77 and takes its parameters from the
            // status, not the schedule.
            ArquivoExportacao arquivo = new RPT().regerarArquivo2(new DAL.Repositorio.ExportacaoDocumento().get(6109L), status);

            Assert.False(arquivo.erro, arquivo.erroImportacao);
            Assert.Equal("REL5.csv|609|77", arquivo.nomeArquivo + "|" + arquivo.grupoLoteExportacaoEDI + "|" + arquivo.idLoteExportacaoEDI);
            string texto = ServidoresExportacao.textoPdf(arquivo.arquivo.ToArray());
            // The name passed to the report has .txt where the status has .csv.
            Assert.Contains("REL5.txt", texto);
            Assert.Contains("cliente = GUARDADO", texto);
            // No new lot: only lot 77 exists in grupo 609.
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = 609"));
        }

        [Fact]
        public void webRptForaDoArApagaOLoteNovoGuardaOReusadoEDizOndeTentou()
        {
            gravaDocumento(6108, 1, "REL.pdf", 1, "7");
            gravaDestino(61081, 6108, 2, ", diretoriodestino", ", '/saida'");
            gravaStatusComLote77(6108, "REL5.pdf");
            // A stub started and then disposed leaves a URL where nothing answers.
            var fechado = new Servidores.CriptografiaUrl();
            string url = fechado.Url + "/";
            fechado.Dispose();
            // Replaces all of service 961's parameters with URLWEBRPT alone.
            ServidoresExportacao.registraServico(961, "URLWEBRPT", url);

            ArquivoExportacao arquivo = new RPT().gerarArquivo2(new DAL.Repositorio.ExportacaoDocumento().get(6108L), new DAL.Repositorio.ExportacaoDocumentoHorario().get(6108L), "REL.pdf", false, horario);

            Assert.True(arquivo.erro);
            // The message names the full address tried, the URL with WebRPT.asmx appended.
            Assert.Equal("Não foi possivel se conectar no Web Service " + url + "WebRPT.asmx", arquivo.erroImportacao);
            // The lot made for this failed generation is removed, leaving only lot 77.
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = 608"));

            arquivo = new RPT().regerarArquivo2(new DAL.Repositorio.ExportacaoDocumento().get(6108L), new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus().get(6108L));

            Assert.True(arquivo.erro);
            // A failed regeneration reports no lot, while the reused lot 77 stays in the database.
            Assert.Null(arquivo.idLoteExportacaoEDI);
            Assert.Equal(77L, valor("select sequencia from public.loteexportacaoedi where grupo = 608"));
        }

        [Fact]
        public void regeracaoLocalComFalhaGuardaOLoteReusado()
        {
            gravaDocumento(6110, 1, "REL.pdf", 1, "7");
            gravaDestino(61101, 6110, 2, ", diretoriodestino", ", '/saida'");
            gravaStatusComLote77(6110, "REL4.pdf");
            // A template version without content fails in the local engine.
            Banco.executa("update arquivo.relatorioupload set conteudoarquivo = null where idrelatorio = 6110");

            // regerarArquivo uses the local engine instead of WebRPT.
            ArquivoExportacao arquivo = new RPT().regerarArquivo(new DAL.Repositorio.ExportacaoDocumento().get(6110L), new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus().get(6110L));

            Assert.True(arquivo.erro);
            Assert.StartsWith("Ocorreu um erro ao exportar o arquivo Erro ao definir caminho arquivo temporario", arquivo.erroImportacao);
            // The reused lot stays even though the regeneration failed.
            Assert.Equal(1L, valor("select count(*) from public.loteexportacaoedi where grupo = 610 and sequencia = 77"));
        }
    }
}
