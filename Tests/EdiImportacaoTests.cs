/*
 * Tests the scheduled EDI import of grupo 401: chamaFuncaoImportacao reads a stored binary file
 * and runs the function of the import's EDI type, which writes rows to that type's table, and
 * EdiImportacaoProcessado records the outcome of each file against an import schedule. The helpers
 * upsert the EDI type and import so ids can be reused across tests, store file contents through
 * ArquivoBinario, and count the rows written for a file. Schedules are rebuilt by programacao,
 * which clears a schedule's parameters, processed records and their documents before inserting it
 * again. Files on disk get a fresh temporary folder each, so names stay exactly as given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Model.EdiImportacao;
using Model.Enums;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Scheduled EDI import: the import function of the EDI type on a stored file, the record of the
    /// run and the schedules (grupo 401).
    /// </summary>
    [Collection("banco")]
    public class EdiImportacaoTests
    {
        public EdiImportacaoTests()
        {
            // Makes 440 the running service for the code under test.
            Banco.executa("insert into manutencao.gerenciamentoservico (codigoservico, nome) values (440, 'ServicoJ4') on conflict do nothing");
            Logger.Logger.service = new Logger.Util.Service() { codigo = 440, nome = "ServicoJ4" };
        }

        private static Model.ImportacaoEdi importacao(long id, int codigoTipo, string tipo)
        {
            // Both inserts update on conflict rather than skip, so reusing an id with another type
            // code takes effect.
            Banco.executa(string.Format("insert into public.editipo values (401, 1, {0}, '{1}') on conflict (grupo, empresa, codigo) do update set tipo = excluded.tipo; " +
                "insert into public.importacaoedi values ({2}, 401, 1, {0}) on conflict (id) do update set codigoeditipo = excluded.codigoeditipo", codigoTipo, tipo, id));
            return new BLL.ImportacaoEdi().buscaPorId(id);
        }

        private static long arquivo(string conteudo)
        {
            // Returns the id the database assigned; tests pass it as the file to import.
            return new BLL.Arquivo.ArquivoBinario().inserir(new Model.Arquivo.ArquivoBinario() { dtinc = DateTime.Now, tipoArquivo_id = 4, nomeArquivo = "edi.txt", conteudoArquivo = Encoding.UTF8.GetBytes(conteudo) }).id;
        }

        private static long conta(string tabela, long idArquivo)
        {
            // The note-entry table links files through idarquivoedi, the others through
            // idarquivobinario.
            return (long)Banco.valor("select count(*) from ixlanor." + tabela + " where " + (tabela == "xmlemissaonotafiscalentrada" ? "idarquivoedi" : "idarquivobinario") + " = " + idArquivo);
        }

        [Fact]
        public void importaOExtratoBancarioDoArquivoGuardado()
        {
            Model.ImportacaoEdi extrato = importacao(4101, 1, "IIBE");
            // Two records separated by a blank line, with mixed line endings and amounts in comma
            // and dot decimals: 1500,00 plus -12.50 gives 1487.50 over 2 rows, so the blank line
            // is skipped and both separators are read.
            long id = arquivo("05/03/2024;000123;TED RECEBIDA;1500,00\r\n\r\n06/03/2024;000124;TARIFA;-12.50\n");

            // User 7 and the import both go into every row written.
            RetornoProcessamentoArquivo retorno = new BLL.ImportacaoEdi().chamaFuncaoImportacao(extrato, 7, id, null);

            Assert.Equal(SituacaoArquivo.Finalizado, retorno.situacaoArquivo);
            Assert.Equal("", retorno.erroImportacao);
            Assert.Equal("1487.50 2 4101 7", Banco.valor("select sum(valor) || ' ' || count(*) || ' ' || min(idimportacaoedi) || ' ' || min(usuario) from ixlanor.extratobancario where idarquivobinario = " + id));
            // The positive row keeps document and history as read, the date turned from
            // day/month/year into ISO form, and linha 1.
            Assert.Equal("000123 TED RECEBIDA 2024-03-05 1", Banco.valor("select documento || ' ' || historico || ' ' || dtlancamento || ' ' || linha from ixlanor.extratobancario where idarquivobinario = " + id + " and valor > 0"));
        }

        [Fact]
        public void cadaTipoDeEdiRodaASuaFuncao()
        {
            var bll = new BLL.ImportacaoEdi();
            long cnab = arquivo("12345678000199;NF-778;10/04/2024;89,90");
            long tarifa = arquivo("05/03/2024;TARIFA DOC;-12,50\n06/03/2024;TARIFA TED;-8,00");
            long vinculo = arquivo("35240312345678000199550010000012341000012345");
            long outro = arquivo("registro qualquer\nsegundo registro");

            // Each call links a new import to a different type code: CNAB, TARIF, VINNF and
            // PROCEDA.
            Assert.Equal(SituacaoArquivo.Finalizado, bll.chamaFuncaoImportacao(importacao(4102, 2, "CNAB"), 7, cnab, null).situacaoArquivo);
            Assert.Equal(SituacaoArquivo.Finalizado, bll.chamaFuncaoImportacao(importacao(4103, 3, "TARIF"), 7, tarifa, null).situacaoArquivo);
            Assert.Equal(SituacaoArquivo.Finalizado, bll.chamaFuncaoImportacao(importacao(4104, 4, "VINNF"), 7, vinculo, null).situacaoArquivo);
            Assert.Equal(SituacaoArquivo.Finalizado, bll.chamaFuncaoImportacao(importacao(4105, 5, "PROCEDA"), 7, outro, null).situacaoArquivo);

            // The CNAB line fills debitodiretoautorizado: CNPJ, document, due date in ISO form and
            // 89,90 read as 89.90.
            Assert.Equal("12345678000199 NF-778 2024-04-10 89.90", Banco.valor("select cnpjcpfcodigo || ' ' || numerodocumento || ' ' || dtvencimento || ' ' || valor from ixlanor.debitodiretoautorizado where idarquivobinario = " + cnab));
            // Two tariff lines give two contacorrente rows.
            Assert.Equal(2L, conta("contacorrente", tarifa));
            // The 44-digit key gives one row, linked by idarquivoedi.
            Assert.Equal(1L, conta("xmlemissaonotafiscalentrada", vinculo));
            // The PROCEDA import keeps each line as it is, numbered in order.
            Assert.Equal("registro qualquer|segundo registro", Banco.valor("select string_agg(conteudo, '|' order by linha) from ixlanor.arquivoedi where idimportacaoedi = 4105 and idarquivobinario = " + outro));
            // Each function wrote only its own table.
            Assert.Equal(0L, conta("extratobancario", cnab) + conta("arquivoedi", tarifa) + conta("contacorrente", vinculo) + conta("debitodiretoautorizado", outro));
        }

        [Fact]
        public void arquivoVazioInexistenteOuMalFormadoEErroSemNadaGravado()
        {
            var bll = new BLL.ImportacaoEdi();
            Model.ImportacaoEdi extrato = importacao(4101, 1, "IIBE");
            // Only blank and whitespace lines, which counts as empty.
            long vazio = arquivo("\r\n  \r\n");
            // The first line is valid; the second has a date that does not exist in the calendar.
            long malFormado = arquivo("05/03/2024;1;TED;10,00\n31/02/2024;2;TED;20,00");
            // Ten digits, far short of a 44-digit key.
            long chaveCurta = arquivo("3524031234");

            RetornoProcessamentoArquivo retorno = bll.chamaFuncaoImportacao(extrato, 7, vazio, null);
            Assert.Equal(SituacaoArquivo.Erro, retorno.situacaoArquivo);
            // The message names the stored file id.
            Assert.Equal("Arquivo " + vazio + " vazio", retorno.erroImportacao);

            // A null file id is reported before anything is read.
            Assert.Equal("Arquivo não informado", bll.chamaFuncaoImportacao(extrato, 7, null, null).erroImportacao);
            // An id with no stored file is reported with that id, here under another type.
            Assert.Equal("Arquivo -1 não encontrado", bll.chamaFuncaoImportacao(importacao(4105, 5, "PROCEDA"), 7, -1, null).erroImportacao);

            retorno = bll.chamaFuncaoImportacao(extrato, 7, malFormado, null);
            Assert.Equal(SituacaoArquivo.Erro, retorno.situacaoArquivo);
            // The error names the 1-based line that failed.
            Assert.StartsWith("Linha 2: ", retorno.erroImportacao);
            // Nothing is kept even from the valid first line, so an import is written as a whole
            // or not at all.
            Assert.Equal(0L, conta("extratobancario", malFormado));

            Assert.StartsWith("Linha 1: chave de acesso", bll.chamaFuncaoImportacao(importacao(4104, 4, "VINNF"), 7, chaveCurta, null).erroImportacao);
        }

        private static FileInfo arquivoEmDisco(string nome, string conteudo)
        {
            // A fresh folder per call keeps the file name as given, which is what buscaArquivoNome
            // and the stored records compare.
            string caminho = Path.Combine(Path.GetTempPath(), "j4-" + Guid.NewGuid().ToString("N"), nome);
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllText(caminho, conteudo);
            return new FileInfo(caminho);
        }

        private static void programacao(int horario, long importacao, int ativo, int importacaoAtiva, string dtinc)
        {
            // Clears the schedule and everything recorded under it, then reinserts it; the import
            // row's active flag is overwritten on conflict so each test sets it. The import
            // carries grupo 401, empresa 1, filial 2, unidade 3, a CNPJ, type 4101 and user 7,
            // which the processed records repeat.
            Banco.executa(string.Format("delete from arquivo.ediimportacao_horario_parametro where idimportacaohorario = {0}; delete from arquivo.ediimportacaohorario where id = {0}; " +
                "delete from arquivo.ediimportacaoprocessadodocumento where idediimportacaoprocessado in (select id from arquivo.ediimportacaoprocessado where idediimportacaohorario = {0}); " +
                "delete from arquivo.ediimportacaoprocessado where idediimportacaohorario = {0}; " +
                "insert into arquivo.ediimportacao values ({1}, 401, 1, 2, 3, '12345678000199', 4101, {3}, 7) on conflict (id) do update set ativo = excluded.ativo; " +
                "insert into arquivo.ediimportacaohorario (id, idediimportacao, ativo, dtinc) values ({0}, {1}, {2}, '{4}')", horario, importacao, ativo, importacaoAtiva, dtinc));
        }

        [Fact]
        public void gravaRetornoGuardaArquivoResultadoEDocumentosEAvancaOHorario()
        {
            programacao(4101, 4101, 1, 1, "2026-01-01");
            // One second of margin before the recordings below.
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            var processado = new BLL.Arquivo.EdiImportacaoProcessado();
            FileInfo arquivo1 = arquivoEmDisco("extrato-4101-a.txt", "05/03/2024;1;TED;10,00");
            FileInfo arquivo2 = arquivoEmDisco("extrato-4101-b.txt", "06/03/2024;2;TED;20,00");
            // No record of this name exists yet.
            Assert.False(processado.buscaArquivoNome(401, 1, 2, 3, "12345678000199", arquivo1.Name));

            // PROCESSADO with one document; the second return below has none.
            var retorno = new RetornoProcessamentoArquivo() { situacaoArquivo = SituacaoArquivo.PROCESSADO, dtImportacao = new DateTime(2026, 2, 3, 4, 5, 6) };
            retorno.documento.Add(new Model.Conhecimento() { TipoDocumento = 6, Grupo = 401, Empresa = 1, Filial = 2, Unidade = 3, DiferenciadorNumeroSequencia = 0, Serie = 1, NumeroSequencia = 777 });
            // Each call stores the file from disk, a processed record with the schedule's import
            // data, and the return's documents.
            processado.gravaRetornoProcessamento(4101, 4101, retorno, arquivo1);
            processado.gravaRetornoProcessamento(4101, 4101, new RetornoProcessamentoArquivo() { situacaoArquivo = SituacaoArquivo.Finalizado, dtImportacao = new DateTime(2026, 2, 4) }, arquivo2);

            string onde = " from arquivo.ediimportacaoprocessado p join arquivo.arquivobinario b on b.id = p.idarquivobinario where p.idediimportacaohorario = 4101 and p.nomearquivo = ";
            // The record repeats the import's grupo to unidade, CNPJ, type 4101 and user 7, with
            // situacao 3, excluido 2, the file name as identificador and a stored binary of type
            // 4.
            Assert.Equal("401/1/2/3 12345678000199 4101 7 3 2 extrato-4101-a.txt 4", Banco.valor("select p.grupo || '/' || p.empresa || '/' || p.filial || '/' || p.unidade || ' ' || p.cnpjcpfcodigo || ' ' || p.editipo || ' ' || p.usuarioimportacao || ' ' || p.situacao || ' ' || p.excluido || ' ' || p.identificadorarquivo || ' ' || b.tipoarquivo" + onde + "'extrato-4101-a.txt'"));
            Assert.Equal("06/03/2024;2;TED;20,00", Banco.valor("select convert_from(b.conteudoarquivo, 'UTF8')" + onde + "'extrato-4101-b.txt'"));
            // Only the first record has a document: type 6, grupo 401 and numero taken from
            // NumeroSequencia.
            Assert.Equal("6 401 777", Banco.valor("select d.tipodocumento || ' ' || d.grupo || ' ' || d.numero from arquivo.ediimportacaoprocessadodocumento d join arquivo.ediimportacaoprocessado p on p.id = d.idediimportacaoprocessado where p.idediimportacaohorario = 4101"));
            var segundo = new Model.Arquivo.EdiImportacaoProcessado() { id = (long)Banco.valor("select id from arquivo.ediimportacaoprocessado where idediimportacaohorario = 4101 and nomearquivo = 'extrato-4101-b.txt'") };
            // InserirDocumento attaches a document to an existing record; NumeroSequencia again
            // becomes numero.
            new BLL.Arquivo.EdiImportacaoProcessadoDocumento().InserirDocumento(new List<Model.Base.Documento>() { new Model.Conhecimento() { Grupo = 401, NumeroSequencia = 778 } }, segundo);
            Assert.Equal(778, Banco.valor("select numero from arquivo.ediimportacaoprocessadodocumento where idediimportacaoprocessado = " + segundo.id));
            // The schedule's last generation becomes the dtImportacao of the latest return.
            Assert.Equal(new DateTime(2026, 2, 4), new BLL.Arquivo.EdiImportacaoHorario().buscaPorChave(4101).dtUltimaGeracao);
            // Expected no earlier than the moment taken just before the recordings.
            Assert.True(processado.buscaUltimaExecuxao(4101) >= inicio);
            // The overload taking the import finds the same name.
            Assert.True(processado.buscaArquivoNome(new BLL.Arquivo.EdiImportacao().buscaPorChave(4101), arquivo1.Name));
        }

        [Fact]
        public void rejeitadoNaoGuardaOArquivoEHorarioSemExecucaoDaAgora()
        {
            programacao(4102, 4102, 1, 1, "2026-01-01");
            DateTime antes = DateTime.Now;
            // A schedule with no run yet reports the current time.
            Assert.True(new BLL.Arquivo.EdiImportacaoProcessado().buscaUltimaExecuxao(4102) >= antes);

            var processado = new BLL.Arquivo.EdiImportacaoProcessado();
            // A rejected return stores the error and situacao 5 but no binary, so idarquivobinario
            // is null and adds nothing to the text.
            processado.gravaRetornoProcessamento(4102, 4102, new RetornoProcessamentoArquivo() { situacaoArquivo = SituacaoArquivo.IMPORTACAO_REJEITADA, erroImportacao = "layout" }, arquivoEmDisco("rejeitado.txt", "x"));
            Assert.Equal("layout 5 rejeitado.txt", Banco.valor("select erroimportacao || ' ' || situacao || ' ' || nomearquivo || coalesce(idarquivobinario::text, '') from arquivo.ediimportacaoprocessado where idediimportacaohorario = 4102"));

            // A record inserted as it is counts for the file name.
            processado.inserir(new Model.Arquivo.EdiImportacaoProcessado() { grupo = 401, empresa = 1, filial = 2, unidade = 3, cnpjCpfCodigo = "12345678000199", idEdiImportacao = 4102, idEdiImportacaoHorario = 4102, ediTipo = 4101, dtImportacao = DateTime.Now, dtinc = DateTime.Now, excluido = 2, nomeArquivo = "manual.txt", situacao = SituacaoArquivo.PROCESSADO });
            Assert.True(processado.buscaArquivoNome(401, 1, 2, 3, "12345678000199", "manual.txt"));
            // The CNPJ is part of the match, so the same name under another one is not found.
            Assert.False(processado.buscaArquivoNome(401, 1, 2, 3, "00000000000000", "manual.txt"));

            // An unknown schedule rolls everything back and is only logged.
            processado.gravaRetornoProcessamento(4102, -1, new RetornoProcessamentoArquivo(), null);
            // Only the rejected and the inserted record remain.
            Assert.Equal(2L, Banco.valor("select count(*) from arquivo.ediimportacaoprocessado where idediimportacao = 4102"));
        }

        [Fact]
        public void horariosAtivosAlteradosEParametros()
        {
            programacao(4103, 4103, 1, 1, "2026-01-10");
            // 4104 is active but its import is not.
            programacao(4104, 4104, 1, 0, "2026-01-10");
            // 4105 is inactive, under the active import 4103.
            programacao(4105, 4103, 0, 1, "2026-01-10");
            // Two rows for schedule 4103, with ids 4103 and 4104, returned in that order below.
            Banco.executa("insert into arquivo.ediimportacao_horario_parametro values (4103, 4103, 'DIRETORIO', '/entrada', 1), (4104, 4103, 'MASCARA', '*.txt', 1)");
            var horario = new BLL.Arquivo.EdiImportacaoHorario();

            // With null, every active schedule of an active import.
            var todos = horario.dataAlteracaoOuInclusaoMaiorOuTodos(null).ConvertAll(h => h.id);
            Assert.Contains(4103, todos);
            Assert.DoesNotContain(4104, todos);
            Assert.DoesNotContain(4105, todos);
            // A date returns schedules included or changed after it: the day before dtinc includes
            // 4103, dtinc itself does not.
            Assert.Contains(4103, horario.dataAlteracaoOuInclusaoMaiorOuTodos(new DateTime(2026, 1, 9)).ConvertAll(h => h.id));
            Assert.DoesNotContain(4103, horario.dataAlteracaoOuInclusaoMaiorOuTodos(new DateTime(2026, 1, 10)).ConvertAll(h => h.id));

            Assert.Equal(new List<string>() { "/entrada", "*.txt" }, horario.buscarParametro(4103).ConvertAll(p => p.valor));

            Model.Arquivo.EdiImportacaoHorario lido = horario.buscaPorChave(4103);
            lido.ativo = 0;
            // Only the last generation date is written; ativo 0 set on the object stays 1 in the
            // table.
            horario.UpdateDtUltimaGeracao(lido, new DateTime(2026, 3, 1));
            Assert.Equal("1 2026-03-01 00:00:00", Banco.valor("select ativo || ' ' || dtultimageracao from arquivo.ediimportacaohorario where id = 4103"));
        }

        [Fact]
        public void executaFuncaoGenericaPassaOsParametrosNaOrdem()
        {
            var parametros = new List<Model.ParametroFuncao>() { new Model.ParametroFuncao() { valor = ";" }, new Model.ParametroFuncao() { valor = "a" }, new Model.ParametroFuncao() { valor = 2 } };
            // The first value is concat_ws's separator, so the values must go in list order: ";"
            // then "a" and 2 give "a;2".
            Assert.Equal(new List<string>() { "a;2" }, new BLL.Arquivo.EdiImportacao().executaFuncaoGenerica("pg_catalog.concat_ws", parametros));
        }
    }
}
