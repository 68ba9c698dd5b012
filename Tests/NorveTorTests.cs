/*
 * Checks the exchange between an installation and the hub run by the HubNorveTor field. xUnit
 * builds a new instance per test, so the constructor resets client 830 and services 831 and 832
 * before every test. It also points public.aboutvalsalio at the hub with client 830's login, and
 * sets the static logger service to 831. Dispose stops the hub after each test. The tests cover
 * sending service state and environment versions, updating on a resend, refusing a wrong login,
 * running pending SQL commands, reading log rows after a sequence, and the about record's login
 * and check time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Logger;
using Logger.Util;
using Servidores;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 8: an installation reports its services to the NorveTor hub (stubs/HubNorveTor) and the
    /// hub keeps them; the hub's commands, the service log and the hub login.
    /// </summary>
    [Collection("banco")]
    public class NorveTorTests : IDisposable
    {
        private readonly HubNorveTor hub = new HubNorveTor();

        public NorveTorTests()
        {
            // The last insert adds an aboutvalsalio row only when the table is empty, so the
            // update that follows always has a row to set.
            Banco.executa(@"delete from public.clienteservico where idcliente = 830; delete from public.clienteambiente where idcliente = 830;
                delete from public.clientecomando where idcliente = 830; delete from public.cliente where id = 830;
                insert into public.cliente (id, usuario, senha) values (830, 'hub830', 's3nha');
                delete from manutencao.gerenciamentoservico_parametro where codigoservico in (831, 832);
                delete from manutencao.logservico where codigoservico in (831, 832);
                delete from manutencao.gerenciamentoservico where codigoservico in (831, 832);
                insert into manutencao.gerenciamentoservico (codigoservico, nome, versao, status, dtultimaexecucao, tipo) values
                    (831, 'NtFaturamento', '3.1', 2, '2026-01-02 10:20:30', 1), (832, 'NtEdi', '1.0', 1, null, 2);
                insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (831, 'NomeServicoIniciais', 'Valsalio');
                insert into public.aboutvalsalio (id) select 830 where not exists (select 1 from public.aboutvalsalio);");
            Banco.executa("update public.aboutvalsalio set versaosistema = '8', releasesistema = '30', subreleasesistema = '1', urlnorvetor = '" + hub.Url + "/', usuarionorvetor = 'hub830', senhanorvetor = 's3nha'");
            // Logger.Logger.error in the log test writes under this service, 831.
            Logger.Logger.service = new Service() { codigo = 831, nome = "NtFaturamento" };
        }

        public void Dispose()
        {
            hub.Dispose();
        }

        private static object servico(int codigo, string coluna)
        {
            // Reads one column of a client service row as the hub stored it.
            return Banco.valor("select " + coluna + " from public.clienteservico where idcliente = 830 and codigoservico = " + codigo);
        }

        [Fact]
        public void integraClienteGravaNoHubOEstadoDosServicos()
        {
            // The Windows service name joins the NomeServicoIniciais parameter with the service
            // name. The two tests register it in different letter case, and both expect service
            // 831 to be matched.
            BLL.ServiceController.registra("VALSALIONtFaturamento", ServiceControllerStatus.Running);

            new BLL.Cliente().integraCliente("Context");

            Assert.Equal(4, servico(831, "status"));
            Assert.Equal(1, servico(831, "servicocomerro"));
            Assert.Equal("3.1", servico(831, "versao"));
            Assert.Equal(new DateTime(2026, 1, 2, 10, 20, 30), servico(831, "dtultimaexecucao"));
            // Service 832 has no registered Windows service; its expected status is 0, and its
            // tipo is copied as 2.
            Assert.Equal(0, servico(832, "status"));
            Assert.Equal(2, servico(832, "tipo"));
            // Environment type 1 stores version, release and subrelease from aboutvalsalio.
            Assert.Equal("8/30/1", Banco.valor("select versao || '/' || release || '/' || subrelease from public.clienteambiente where idcliente = 830 and tipoambiente = 1"));
        }

        [Fact]
        public void segundoEnvioAtualizaOsMesmosRegistros()
        {
            BLL.ServiceController.registra("ValsalioNtFaturamento", ServiceControllerStatus.Running);
            new BLL.Cliente().integraCliente("Context");
            BLL.ServiceController.registra("ValsalioNtFaturamento", ServiceControllerStatus.Stopped);
            Banco.executa("update public.aboutvalsalio set versaosistema = '9'");

            new BLL.Cliente().integraCliente("Context");

            Assert.Equal(1, servico(831, "status"));
            // A resend updates the existing row (one row, dtalt set) instead of adding another,
            // and the environment row takes the new version 9.
            Assert.Equal(1L, Banco.valor("select count(*) from public.clienteservico where idcliente = 830 and codigoservico = 831"));
            Assert.NotNull(servico(831, "dtalt"));
            Assert.Equal("9", Banco.valor("select string_agg(versao, ',') from public.clienteambiente where idcliente = 830"));
        }

        [Fact]
        public void semLoginOHubNaoGravaNada()
        {
            Banco.executa("update public.aboutvalsalio set senhanorvetor = 'errada'");

            new BLL.Cliente().integraCliente("Context");

            Assert.Equal(0L, Banco.valor("select count(*) from public.clienteservico where idcliente = 830"));
            Assert.False(new BLL.Cliente().login("hub830", "errada"));
            Assert.Equal("Sem Login", new BLL.Cliente().atualizaCliente(new BLL.NorveTor.Entrada.Cliente() { usuario = "hub830", senha = "errada" }));
            // After the failed logins, no other database session may still hold a lock on
            // public.cliente.
            Assert.Equal(0L, Banco.valor("select count(*) from pg_locks where relation = 'public.cliente'::regclass and pid <> pg_backend_pid()"));
        }

        [Fact]
        public void comandosPendentesSaoExecutadosEOResultadoGuardado()
        {
            // Only commands with situacao 2 are expected back, so 8303 is left out.
            Banco.executa(@"insert into public.clientecomando (id, idcliente, tipocomando, comando, situacao) values
                (8301, 830, 1, 'select codigoservico, nome from manutencao.gerenciamentoservico where codigoservico in (831, 832) order by 1', 2),
                (8302, 830, 2, 'update manutencao.gerenciamentoservico set descricao = ''via hub'' where codigoservico in (831, 832)', 2),
                (8303, 830, 1, 'select 1', 1)");
            var cliente = new BLL.NorveTor.Entrada.Cliente() { usuario = "hub830", senha = "s3nha" };

            List<BLL.NorveTor.Entrada.ComandoSQL> comandos = new BLL.ClienteComando().buscaComando(cliente);
            var resultados = new BLL.ClienteComando().executaComando(comandos);
            foreach (var r in resultados)
                Assert.Equal("Sucesso", new BLL.ClienteComando().salvaResultadoComando(r.id, r.resultado));

            Assert.Equal(new long[] { 8301, 8302 }, comandos.Select(c => c.id));
            Assert.Equal(new long[] { 8301, 8302 }, new BLL.Cliente().buscaComando(cliente).Select(c => c.id));
            // Rows are joined by "~~" and columns within a row by ";".
            Assert.Equal("831;NtFaturamento~~832;NtEdi", Banco.valor("select resultado from public.clientecomando where id = 8301"));
            // For the update, the stored result is the number of rows it changed.
            Assert.Equal("2", Banco.valor("select resultado from public.clientecomando where id = 8302"));
            Assert.Equal(2L, Banco.valor("select count(*) from manutencao.gerenciamentoservico where descricao = 'via hub'"));
            // A wrong password yields an empty list, not an error.
            Assert.Empty(new BLL.ClienteComando().buscaComando(new BLL.NorveTor.Entrada.Cliente() { usuario = "hub830", senha = "x" }));
        }

        [Fact]
        public void comandoComErroDevolveOErroEOsOutrosSaoExecutados()
        {
            var comandos = new List<BLL.NorveTor.Entrada.ComandoSQL>() {
                new BLL.NorveTor.Entrada.ComandoSQL() { id = 8304, tipoComando = 1, comando = "select nome from manutencao.gerenciamentoservio" },
                new BLL.NorveTor.Entrada.ComandoSQL() { id = 8305, tipoComando = 1, comando = "select nome from manutencao.gerenciamentoservico where codigoservico = 832" } };

            // The first command names a table that does not exist.
            var resultados = new BLL.ClienteComando().executaComando(comandos);

            Assert.Equal(new long[] { 8304, 8305 }, resultados.Select(r => r.id));
            // The failing command's result is a single string holding the error, and the next
            // command still runs.
            Assert.Contains("gerenciamentoservio", resultados[0].resultado.Single());
            Assert.Equal(new[] { "NtEdi" }, resultados[1].resultado);
        }

        [Fact]
        public void buscaLogDevolveOsEventosDepoisDoUltimoLido()
        {
            // Highest log sequence before the two new errors; buscaLog returns only rows after it.
            int ultimo = Convert.ToInt32(Banco.valor("select coalesce(max(sequencia), 0) from manutencao.logservico"));
            Logger.Logger.error("Rotina.NorveTor", "primeiro");
            Logger.Logger.error("Rotina.NorveTor", "segundo");

            var logs = new BLL.Cliente().buscaLog(ultimo).logs;

            Assert.Equal(new[] { "primeiro", "segundo" }, logs.Select(l => l.mensagEm));
            Assert.All(logs, l => Assert.Equal(831, l.codigoServico));
            // Asking from the newest sequence gives null logs rather than an empty list.
            Assert.Null(new BLL.Cliente().buscaLog(Convert.ToInt64(Banco.valor("select max(sequencia) from manutencao.logservico"))).logs);
            var informacoes = new BLL.ClienteServico().buscainformacoesServico().Single(s => s.codigoServico == 831);
            Assert.Equal(1, informacoes.servicoComErro);
        }

        [Fact]
        public void aboutValsalioConfereOLoginDoHubEGuardaAVerificacao()
        {
            var bll = new BLL.AboutValsalio();
            var data = new DateTime(2026, 3, 4, 5, 6, 7);

            // Stores the NorveTor check time, which buscar must then return unchanged.
            bll.atualizar(new Model.AboutValsalio() { dataUltimaVerificacaoNorveTor = data });

            Assert.True(bll.login("hub830", "s3nha"));
            Assert.False(bll.login("hub830", "outra"));
            Assert.Equal(data, bll.buscar().dataUltimaVerificacaoNorveTor);
        }
    }
}
