/*
 * Drives the automatic EDI schedule of grupo 402: generating runs from each schedule's interval,
 * changing a run's situation, reading a run's parameters and storing the file a run produced. The
 * constructor registers service 440 with TipoArquivoDigital 12 as the running service and empties
 * grupo 402's tables, so each test starts without runs, and the stored file later carries that 12.
 * Runs are keyed by grupo, empresa, sequencia and sequenciaProgramacao, the four values passed to
 * the update and parameter calls.
 */
using System;
using System.Linq;
using System.Text;
using Model.Enums;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Automatic EDI schedule: runs scheduled by interval, locked, their parameters and the file they
    /// store (grupo 402).
    /// </summary>
    [Collection("banco")]
    public class EdiAutomaticoTests
    {
        public EdiAutomaticoTests()
        {
            // on conflict do nothing keeps the service and its parameter from failing when another
            // test class has already inserted them.
            Banco.executa("insert into manutencao.gerenciamentoservico (codigoservico, nome) values (440, 'ServicoJ4') on conflict do nothing; " +
                "insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (440, 'TipoArquivoDigital', '12') on conflict do nothing");
            Logger.Logger.service = new Logger.Util.Service() { codigo = 440, nome = "ServicoJ4" };
            // Rows that refer to ediautomatico are removed before the ediautomatico rows
            // themselves.
            Banco.executa("delete from public.arquivodigital where grupo = 402; delete from public.ediautomaticoprogramacaoparametro where grupo = 402; delete from public.ediautomaticolog where grupo = 402; delete from public.ediautomatico where grupo = 402");
        }

        [Fact]
        public void geraAProgramacaoDoIntervaloTravaEGuardaOArquivo()
        {
            // Only the first row should yield a run: the second has 0 in its fourth column and the
            // third 0 in its fifth.
            Banco.executa("insert into public.ediautomatico values (402, 1, 1, 60, 1), (402, 1, 2, 0, 1), (402, 1, 3, 60, 0)");
            var log = new BLL.EdiAutomaticoLog();

            log.geraIntervalo();
            // A second call right away adds no run, as the single run and the count of 1 below
            // show.
            log.geraIntervalo();

            Model.EdiAutomaticoLog execucao = log.buscarProgramacao().Single(x => x.grupo == 402);
            Assert.Equal(1, execucao.sequencia_id);
            Assert.Equal(1, execucao.sequenciaProgramacao);
            Assert.Equal(SituacaoArquivoEdiAutomatico.Pendente, execucao.situacaoArquivo);
            // quantidadeLog counts the runs of the schedule that busca loads.
            Assert.Equal(1, log.quantidadeLog(new BLL.EdiAutomatico().busca(402, 1, 1)));

            // A run set to Executando drops out of the pending list.
            Assert.True(log.atualizaSituacaoEdiAutomaticoLog(402, 1, 1, 1, SituacaoArquivoEdiAutomatico.Executando));
            Assert.DoesNotContain(log.buscarProgramacaoPendente(), x => x.grupo == 402);

            new BLL.ArquivoDigital().incluir(execucao, "402|1|1|1", "edi-402.txt", Encoding.UTF8.GetBytes("primeiro"));
            // Storing again under the same key leaves the second content, with table name
            // ediautomatico_log, padrao 1 and the file type taken from the service parameter.
            new BLL.ArquivoDigital().incluir(execucao, "402|1|1|1", "edi-402.txt", Encoding.UTF8.GetBytes("segundo"));
            Assert.Equal("402 12 ediautomatico_log edi-402.txt 1 segundo", Banco.valor("select grupo || ' ' || tipoarquivodigital || ' ' || nometabela || ' ' || nomearquivo || ' ' || padrao || ' ' || convert_from(arquivo, 'UTF8') from public.arquivodigital where pktabela = '402|1|1|1'"));
        }

        [Fact]
        public void execucaoEmAndamentoNaoMudaDeSituacao()
        {
            // Clears earlier log entries of this routine so the count at the end sees only this
            // test's. Run 1 starts at situation 4 with a file name, run 2 at situation 2.
            Banco.executa("delete from manutencao.logservico where codigoservico = 440 and rotina like '%atualizaSituacaoEdiAutomaticoLog'; " +
                "insert into public.ediautomatico values (402, 1, 1, 60, 1); insert into public.ediautomaticolog values (402, 1, 1, 1, now(), 4, 'antigo.txt'), (402, 1, 1, 2, now(), 2, null)");
            var log = new BLL.EdiAutomaticoLog();
            var erro = new Model.EdiAutomaticoLog() { grupo = 402, empresa = 1, sequencia_id = 1, sequenciaProgramacao = 1 };

            Assert.True(log.atualizaSituacaoEdiAutomaticoLog(erro, SituacaoArquivoEdiAutomatico.Finalizado));
            // Updating an already finalised run again succeeds and replaces the file name.
            Assert.True(log.atualizaSituacaoEdiAutomaticoLog(erro, SituacaoArquivoEdiAutomatico.Finalizado, "novo.txt"));
            // Run 2, at situation 2, is left as it is and the call returns false.
            Assert.False(log.atualizaSituacaoEdiAutomaticoLog(402, 1, 1, 2, SituacaoArquivoEdiAutomatico.Finalizado));
            // A run that does not exist is logged and reported as not changed.
            Assert.False(log.atualizaSituacaoEdiAutomaticoLog(402, 1, 1, 9, SituacaoArquivoEdiAutomatico.Finalizado));

            // Finalizado is stored as 3; run 2 kept 2 and no file name.
            Assert.Equal("1:3 novo.txt|2:2 ", Banco.valor("select string_agg(sequenciaprogramacao || ':' || situacaoarquivo || ' ' || coalesce(nomearquivo, ''), '|' order by sequenciaprogramacao) from public.ediautomaticolog where grupo = 402"));
            // One entry, from the nonexistent run 9; the refused change of run 2 writes none.
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.logservico where codigoservico = 440 and rotina like '%atualizaSituacaoEdiAutomaticoLog'"));
        }

        [Fact]
        public void parametrosSaoOsDaExecucao()
        {
            // Run 2 has a parameter of its own, so the query must filter by sequenciaProgramacao
            // and not only by schedule.
            Banco.executa("insert into public.ediautomatico values (402, 1, 1, 60, 1); insert into public.ediautomaticolog values (402, 1, 1, 1, now(), 1, null), (402, 1, 1, 2, now(), 1, null); " +
                "insert into public.ediautomaticoprogramacaoparametro values (402, 1, 1, 1, 'DATAINICIAL', '2026-01-01'), (402, 1, 1, 1, 'DATAFINAL', '2026-01-31'), (402, 1, 1, 2, 'DATAINICIAL', '2026-02-01')");

            var parametros = new BLL.EdiAutomaticoProgramacaoParametro().buscaParametro(new Model.EdiAutomaticoLog() { grupo = 402, empresa = 1, sequencia_id = 1, sequenciaProgramacao = 1 });

            // Both sides are sorted because the order buscaParametro returns is not relied on.
            Assert.Equal(new[] { "DATAFINAL=2026-01-31", "DATAINICIAL=2026-01-01" }, parametros.Select(p => p.nome + "=" + p.valor).OrderBy(p => p));
        }
    }
}
