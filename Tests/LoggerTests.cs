/*
 * Exercises the Logger library against the database shared by the "banco" collection. Each test
 * clears and re-registers a service code of its own, drives the static Logger, the BLL classes or
 * a repository, and then reads the resulting rows back with Banco.valor. Logger.Logger.service and
 * Logger.Logger.isDebug are static state shared by all tests. Logging calls therefore depend on
 * the registra call just before them, and the collection keeps these tests from running in
 * parallel with each other.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Logger;
using Logger.Util;
using Logger.Util.Enums;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class LoggerTests
    {
        /// <summary>
        /// Gives the code a fresh start: its log rows, parameter rows and service row are removed,
        /// and one service row is inserted at version 1.0. The static Logger.Logger.service is then
        /// pointed at the same code, which later static calls such as error, debug, buscaParametro
        /// and atualizaStatus write under.
        /// </summary>
        private static void registra(int codigo, string nome)
        {
            // Log and parameter rows are deleted ahead of the service row whose code they carry.
            Banco.executa("delete from manutencao.logservico where codigoservico = " + codigo + "; delete from manutencao.gerenciamentoservico_parametro where codigoservico = " + codigo + "; delete from manutencao.gerenciamentoservico where codigoservico = " + codigo);
            new Logger.BLL.GerenciamentoServico().insert(new Logger.Model.GerenciamentoServico(codigo) { nome = nome, versao = "1.0" });
            Logger.Logger.service = new Service() { codigo = codigo, nome = nome };
        }

        [Fact]
        public void gravaEventoDoServicoNoLog()
        {
            registra(901, "LogTeste");

            // An exception overload: the first assertion expects the exception's message in
            // mensagem and its type name inside contexto.
            Logger.Logger.error("Rotina.Teste", new InvalidOperationException("falhou"));
            ILogger log = new Logger.Logger();
            // Goes through the ILogger interface with every document field filled; the second
            // assertion checks each of those columns. It also checks that computador is non-empty,
            // which the logger fills itself.
            log.gravarLog(TipoLog.Debug, "Rotina.Interface", "mensagem", "contexto", 57, 1, 2, 3, 4, 0, 1, 500L, "12345678000199", new DateTime(2026, 1, 2), "chave");

            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.logservico where codigoservico = 901 and tipolog = 1 and rotina = 'Rotina.Teste' and mensagem = 'falhou' and contexto like '%InvalidOperationException%'"));
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.logservico where codigoservico = 901 and tipolog = 2 and contexto = 'contexto' and tipodocumento = 57 and numerosequencia = 500 and cnpjcpfcodigoemissor = '12345678000199' and dtemissao = '2026-01-02' and chaveacesso = 'chave' and computador <> ''"));
        }

        [Fact]
        public void semContextoGravaAMensagemComoContextoEDebugSoComIsDebug()
        {
            registra(902, "ContextoTeste");

            // An empty contexto is passed here, and the assertion on mensagem expects the stored
            // contexto to equal the message.
            new Logger.BLL.LogServico().GravarLog(TipoLog.Erro, Logger.Logger.service, "rotina", "so a mensagem", "", null, null, null, null, null, null, null, null, null, null, null);
            // debug writes nothing while isDebug is false, so "nao gravado" must not appear in the
            // aggregated debug messages.
            Logger.Logger.isDebug = false;
            Logger.Logger.debug("rotina", "nao gravado");
            Logger.Logger.isDebug = true;
            Logger.Logger.debug("rotina", "gravado", null);
            // Resets the static flag so later tests start with debug logging off.
            Logger.Logger.isDebug = false;

            Assert.Equal("so a mensagem", Banco.valor("select contexto from manutencao.logservico where codigoservico = 902 and tipolog = 1"));
            Assert.Equal("gravado", Banco.valor("select string_agg(mensagem, ',') from manutencao.logservico where codigoservico = 902 and tipolog = 2"));
        }

        [Fact]
        public void aposTresFalhasGravaDoisEventosNoEventLog()
        {
            // Code 903 is deleted and not registered again, so writing its log to the database
            // cannot succeed.
            Banco.executa("delete from manutencao.gerenciamentoservico where codigoservico = 903");
            var servico = new Service() { codigo = 903, nome = "ServicoSemRegistro" };
            // Sequence value before the attempts; three failed inserts each advance it, hence the
            // later antes + 3.
            int antes = Convert.ToInt32(Banco.valor("select coalesce(max(valor), 0) from public.sequencia where nome = 'public.logservico'"));
            // Existing entries are counted, or zero when no event log exists for the name, so only
            // entries written by this call are examined.
            int eventosAntes = EventLog.Exists(servico.nome) ? new EventLog(servico.nome).Entries.Count : 0;

            new Logger.BLL.LogServico().GravarLog(TipoLog.Erro, servico, "rotina", "perdida", "ctx", null, 1, 2, null, null, null, null, null, null, null, null);

            Assert.Equal(0L, Banco.valor("select count(*) from manutencao.logservico where codigoservico = 903"));
            Assert.Equal(antes + 3, Convert.ToInt32(Banco.valor("select max(valor) from public.sequencia where nome = 'public.logservico'")));
            // Of the two new event log entries, the second carries the lost message text.
            var entradas = new EventLog(servico.nome).Entries.Cast<EventLogEntry>().Skip(eventosAntes).ToList();
            Assert.Equal(2, entradas.Count);
            Assert.Contains("mensagem: perdida", entradas[1].Message);
        }

        [Fact]
        public void registraEAcompanhaOServico()
        {
            registra(904, "Registro");
            var servicos = new Logger.BLL.GerenciamentoServico();

            servicos.atualiza(904, "descrição", "Registro2", "2.0");
            // The instance call updates the service held in Logger.Logger.service, which registra
            // set to 904.
            new Logger.Logger().atualizaStatus(Status.ComErro);
            new Logger.BLL.GerenciamentoServicoVersao().versao(new Logger.Model.GerenciamentoServicoVersao() { codigoServico = 904, versao = "2.0", dtVersao = new DateTime(2026, 12, 1), descricao = "nova versão" });

            var servico = servicos.get(904);
            Assert.Equal("Registro2", servico.nome);
            Assert.Equal("2.0", servico.versao);
            Assert.Equal(Status.ComErro, servico.status);
            // The test expects dtUltimaExecucao to be filled after these calls.
            Assert.NotNull(servico.dtUltimaExecucao);
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.gerenciamentoservico_versao where codigoservico = 904 and versao = '2.0' and descricao = 'nova versão'"));
        }

        [Fact]
        public void parametroAusenteEInseridoComOPadraoELidoPorBuscaParametro()
        {
            registra(905, "Parametros");
            var parametros = new Logger.BLL.GerenciamentoServicoParametro();

            // NUMEROTHREAD is absent, so retornaValor stores the default "7" and returns it
            // converted to the requested format, a boxed int 7.
            object valor = parametros.retornaValor(parametros.consultaParametro(905), 905, FormatoCampo.Integer, "NUMEROTHREAD", "tarefas", "7");
            Assert.Equal(7, valor);
            Assert.Equal("7", Logger.Logger.buscaParametro("NUMEROTHREAD"));
            // A parameter never stored comes back as an empty string rather than null.
            Assert.Equal("", Logger.Logger.buscaParametro("URLIXLANOR"));

            parametros.atualizaParametro(905, "NUMEROTHREAD", "9");
            Assert.Equal("9", Logger.Logger.buscaParametro("NUMEROTHREAD"));
            Assert.Equal(9, parametros.retornaValor(parametros.consultaParametro(905), 905, FormatoCampo.Integer, "NUMEROTHREAD", "tarefas", "7"));
            // Exactly one row exists for 905 after the default insert and the later update; it
            // carries the flag values the insert set.
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.gerenciamentoservico_parametro where codigoservico = 905 and visivel = 1 and lista = 2 and formatoparametro = 2"));
        }

        [Fact]
        public void valorQueNaoConverteDevolveOPadrao()
        {
            registra(906, "Conversao");
            var parametros = new Logger.BLL.GerenciamentoServicoParametro();
            // Stores DATA as the text "texto" first.
            parametros.retornaValor(parametros.consultaParametro(906), 906, FormatoCampo.Varchar, "DATA", "data", "texto");

            // The stored text cannot be read as DateTime, so the default string passed here is
            // converted and returned instead.
            object valor = parametros.retornaValor(parametros.consultaParametro(906), 906, FormatoCampo.DateTime, "DATA", "data", "2026-01-01");

            Assert.Equal(new DateTime(2026, 1, 1), valor);
        }

        [Fact]
        public void atualizacaoDeServicoDesconhecidoChegaAoChamador()
        {
            Banco.executa("delete from manutencao.gerenciamentoservico where codigoservico = 908");
            var servicos = new Logger.BLL.GerenciamentoServico();
            // For an unknown code, both updates throw to the caller instead of silently changing
            // no rows.
            Assert.ThrowsAny<Exception>(() => servicos.atualiza(908, "descrição", "Nenhum", "1.0"));
            Assert.ThrowsAny<Exception>(() => servicos.atualizaStatus(908, Status.ComErro));
        }

        [Fact]
        public void repositorioDescartadoNaoFechaATransacaoCompartilhada()
        {
            registra(907, "Compartilhada");
            // Both repositories share one Transacao; disposing the first must leave it usable,
            // since the second still reads service 907 through it.
            var trx = new Logger.DAL.Transacao();
            using (new Logger.DAL.Repositorio.GerenciamentoServico(trx)) { }
            Assert.Equal("Compartilhada", new Logger.DAL.Repositorio.GerenciamentoServico(trx).get(907).nome);
        }
    }
}
