/*
 * Integration tests for the IntechLog log tables. Each log row is inserted or updated by id
 * through its BLL class, and the Busca methods return the fields of the vehicle, registration,
 * shipment schedule or pickup that the row names. The constructor resets ids 1501 to 1509, group
 * 105, and one vehicle with its owner's registration, so every test starts from the same rows.
 * Further tests check that a failed save leaves stored rows unchanged, which rows count as
 * pending, and that a missing row, or a row that names nothing, yields null.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntechLog integration: the log rows (kept row by row) and the data of the vehicle,
    /// registration, shipment schedule and pickup a log row names, and the registrations still to
    /// be sent.
    /// </summary>
    [Collection("banco")]
    public class IntechLogTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test. The log
        /// rows are deleted first, then the public rows are replaced; the vehicle's proprietario is
        /// the code of the registration inserted after it.
        /// </summary>
        public IntechLogTests()
        {
            Banco.executa("delete from manutencao.integracaointechlog_veiculo where id between 1501 and 1509;"
                + "delete from manutencao.integracaointechlog_motorista_cliente_fornecedor where id between 1501 and 1509;"
                + "delete from manutencao.integracaointechlog_programacaoembarque where id between 1501 and 1509;"
                + "delete from manutencao.integracaointechlog_coleta where id between 1501 and 1509;"
                + "delete from public.veiculo where placa = 'JOA1501'; delete from public.cadastro where codigo = '10500000000150';"
                + "delete from public.programacaoembarque where grupo = 105; delete from public.coleta where grupo = 105;"
                + "insert into public.veiculo (placa, filial, tipoveiculo, tipofrota, ativoinativo, codigorenavam, numerofrota, proprietario) values ('JOA1501', 1, 7, 1, 1, '00150150150', 'F15', '10500000000150');"
                + "insert into public.cadastro (codigo, nome, cidade, uf) values ('10500000000150', 'Transportes J Um', 'Joinville', 'SC')");
        }

        [Fact]
        public void registroDoVeiculoEGravadoEAtualizadoEDevolveOsDadosDoVeiculo()
        {
            var integracoes = new BLL.Manutencao.IntegracaoIntechLog_Veiculo();
            // Situacao starts at 0 and is set to 1 below; the count query uses it to tell an
            // update apart from a second insert.
            var registro = new Model.Manutencao.IntegracaoIntechlog_Veiculo() { Id = 1501, placaveiculo = "JOA1501", Acao = 1, Situacao = 0, DtInc = new DateTime(2025, 1, 1) };

            // The second call with the same Id updates the stored row instead of adding another,
            // as the count of one proves.
            integracoes.incluirAtualizarRegistro(registro);
            registro.Situacao = 1;
            registro.JsonRetorno = "{\"ok\":true}";
            integracoes.incluirAtualizarRegistro(registro);
            // The log row holds only the plate. The RENAVAM, fleet number, vehicle type and owner
            // come from the public.veiculo row for that plate, seeded in the constructor.
            var dados = integracoes.BuscaDadosVeiculo(1501);

            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.integracaointechlog_veiculo where id = 1501 and situacao = 1 and jsonretorno = '{\"ok\":true}'"));
            Assert.Equal(1, integracoes.buscaIntegracao(1501).Situacao);
            Assert.Contains(integracoes.BuscaListaIntegracoes(), x => x.Id == 1501);
            Assert.Equal(1501L, dados.id);
            Assert.Equal(1, dados.acao);
            Assert.Equal("JOA1501", dados.placa);
            Assert.Equal("00150150150", dados.codigorenavam);
            Assert.Equal("F15", dados.numerofrota);
            Assert.Equal(7, dados.tipoveiculo);
            Assert.Equal("10500000000150", dados.proprietario);
        }

        [Fact]
        public void registroQueNaoPodeSerGravadoEDesfeitoEAvisadoAoChamador()
        {
            var integracoes = new BLL.Manutencao.IntegracaoIntechLog_Veiculo();
            integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechlog_Veiculo() { Id = 1505, placaveiculo = "JOA1501", Acao = 1, Situacao = 0, DtInc = new DateTime(2025, 1, 1) });

            // Without the plate (required) neither the update of a stored row nor an insert can be saved.
            Assert.ThrowsAny<Exception>(() => integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechlog_Veiculo() { Id = 1505, Acao = 1, Situacao = 1, DtInc = new DateTime(2025, 1, 1) }));
            // No row 1506 is left behind after this failed insert.
            Assert.ThrowsAny<Exception>(() => integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechlog_Veiculo() { Id = 1506, Acao = 1, Situacao = 0, DtInc = new DateTime(2025, 1, 1) }));
            // A registration row without CnpjCpfCodigo throws as well.
            Assert.ThrowsAny<Exception>(() => new BLL.Manutencao.IntegracaoIntechLog_Motorista_Cliente_Fornecedor().incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor() { Id = 1505, Vinculo = 2, Acao = 1, Situacao = 0, DtInc = new DateTime(2025, 1, 1) }));

            // string_agg over both ids returns only row 1505, still with its first situacao of 0.
            // The failed update left it unchanged, and 1506 was never stored.
            Assert.Equal("1505 JOA1501 0", Banco.valor("select string_agg(id || ' ' || placaveiculo || ' ' || situacao, ',') from manutencao.integracaointechlog_veiculo where id in (1505, 1506)"));
        }

        [Fact]
        public void registroDoMotoristaClienteFornecedorDevolveOsDadosDoCadastro()
        {
            var integracoes = new BLL.Manutencao.IntegracaoIntechLog_Motorista_Cliente_Fornecedor();

            integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor() { Id = 1501, CnpjCpfCodigo = "10500000000150", Vinculo = 2, Acao = 1, Situacao = 0, DtInc = new DateTime(2025, 1, 1) });
            var dados = integracoes.BuscaDadosMotForCli(1501);

            Assert.Equal(2, integracoes.buscaIntegracao(1501).Vinculo);
            Assert.Contains(integracoes.BuscaListaIntegracoes(), x => x.Id == 1501);
            // Comparing object arrays checks types as well as values: id must be a long, and acao
            // and vinculo ints. The name, city and state come from the public.cadastro row with
            // that code.
            Assert.Equal(new object[] { 1501L, 1, 2, "10500000000150", "Transportes J Um", "Joinville", "SC" },
                new object[] { dados.id, dados.acao, dados.vinculo, dados.cnpjcpfcodigo, dados.nome, dados.cidade, dados.uf });
        }

        [Fact]
        public void registroDaProgramacaoDeEmbarqueDevolveOsDadosDaProgramacao()
        {
            // This schedule repeats the log row's grupo, empresa, diferenciadornumero and numero
            // (105, 1, 0, 77).
            Banco.executa("insert into public.programacaoembarque (grupo, empresa, diferenciadornumero, numero, dtembarque, veiculo, motorista, cliente) values (105, 1, 0, 77, '2025-03-04 08:00', 'JOA1501', '12345678901', '10500000000150')");
            var integracoes = new BLL.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque();

            integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque() { Id = 1501, Grupo = 105, Empresa = 1, DiferenciadorNumero = 0, Numero = 77, Situacao = 0, DtInc = new DateTime(2025, 1, 1) });
            var dados = integracoes.BuscaDadosProgramacaoEmbarque(1501);
            // The same data is also read through the shipment-schedule BLL, and the loop requires
            // both paths to return identical fields.
            var lidos = new BLL.ProgramacaoEmbarque().GetDadosIntegracaoIntechlog(1501);

            Assert.Equal(77, integracoes.buscaIntegracao(1501).Numero);
            Assert.Contains(integracoes.BuscaListaIntegracoes(), x => x.Id == 1501);
            foreach (var d in new[] { dados, lidos })
            {
                Assert.Equal(new object[] { 1501L, 105, 1, 0, 77, new DateTime(2025, 3, 4, 8, 0, 0), "JOA1501", "12345678901", "10500000000150" },
                    new object[] { d.id, d.grupo, d.empresa, d.diferenciadornumero, d.numero, d.dtembarque, d.veiculo, d.motorista, d.cliente });
            }
        }

        [Fact]
        public void registroDaColetaDevolveOsDadosDaColeta()
        {
            // The log row below repeats each numbering field of this pickup, and BuscaDadosColeta
            // must return the pickup's date, sender, vehicle and driver.
            Banco.executa("insert into public.coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, dtcoleta, remetente, veiculo, motorista) values (105, 1, 2, 3, 0, 1, 88, '2025-05-06', '10500000000150', 'JOA1501', '12345678901')");
            var integracoes = new BLL.Manutencao.IntegracaoIntechLog_Coleta();

            integracoes.incluirAtualizarRegistro(new Model.Manutencao.IntegracaoIntechLog_coleta() { Id = 1501, Situacao = 0, Grupo = 105, Empresa = 1, Filial = 2, Unidade = 3, DiferenciadorNumero = 0, Serie = 1, Numero = 88, DtInc = new DateTime(2025, 1, 1) });
            var dados = integracoes.BuscaDadosColeta(1501);

            Assert.Equal(88, integracoes.buscaIntegracao(1501).Numero);
            Assert.Contains(integracoes.BuscaListaIntegracoes(), x => x.Id == 1501);
            Assert.Equal(new object[] { 1501L, 105, 1, 2, 3, 0, 1, 88, new DateTime(2025, 5, 6), "10500000000150", "JOA1501", "12345678901" },
                new object[] { dados.id, dados.grupo, dados.empresa, dados.filial, dados.unidade, dados.diferenciadornumero, dados.serie, dados.numero, dados.dtcoleta, dados.remetente, dados.veiculo, dados.motorista });
        }

        [Fact]
        public void pendentesSaoOsVeiculosECadastrosAindaNaoEnviados()
        {
            // Only the 1502 rows have situacao 0. The 1503 rows have situacao 1 and 2 and must be
            // absent from the pending list.
            Banco.executa("insert into manutencao.integracaointechlog_veiculo (id, placaveiculo, acao, situacao, dtinc) values (1502, 'JOA1501', 1, 0, now()), (1503, 'JOA1501', 2, 1, now());"
                + "insert into manutencao.integracaointechlog_motorista_cliente_fornecedor (id, cnpjcpfcodigo, vinculo, acao, situacao, dtinc) values (1502, '10500000000150', 1, 3, 0, now()), (1503, '10500000000150', 1, 1, 2, now())");

            // Both BLL classes return the same combined list built from the two tables. The id
            // filter drops any rows outside this test's range.
            var pelosVeiculos = new BLL.Manutencao.IntegracaoIntechLog_Veiculo().BuscaIntegracoesPendentes().Where(x => x.id >= 1501 && x.id <= 1509);
            var pelosCadastros = new BLL.Manutencao.IntegracaoIntechLog_Motorista_Cliente_Fornecedor().BuscaIntegracoesPendentes().Where(x => x.id >= 1501 && x.id <= 1509);

            // Assert.Equal on sequences is order-sensitive, so the registration row must come
            // before the vehicle row. Codigo holds the registration code or the plate, and acao
            // holds the log row's action.
            var esperado = new[] { "motorista_cliente_fornecedor 1502 10500000000150 3", "veiculo 1502 JOA1501 1" };
            Assert.Equal(esperado, pelosVeiculos.Select(x => x.tipocadastro + " " + x.id + " " + x.codigo + " " + x.acao));
            Assert.Equal(esperado, pelosCadastros.Select(x => x.tipocadastro + " " + x.id + " " + x.codigo + " " + x.acao));
        }

        [Fact]
        public void registroInexistenteOuSemOQueNomeiaNaoDevolveDados()
        {
            // Row 1504 names a plate that has no public.veiculo row, and 1509 is never inserted;
            // both must give null.
            Banco.executa("insert into manutencao.integracaointechlog_veiculo (id, placaveiculo, acao, situacao, dtinc) values (1504, 'SEM0000', 1, 0, now())");

            Assert.Null(new BLL.Manutencao.IntegracaoIntechLog_Veiculo().BuscaDadosVeiculo(1509));
            Assert.Null(new BLL.Manutencao.IntegracaoIntechLog_Veiculo().BuscaDadosVeiculo(1504));
            Assert.Null(new BLL.Manutencao.IntegracaoIntechLog_Motorista_Cliente_Fornecedor().BuscaDadosMotForCli(1509));
            Assert.Null(new BLL.ProgramacaoEmbarque().GetDadosIntegracaoIntechlog(1509));
            Assert.Null(new BLL.Manutencao.IntegracaoIntechLog_Coleta().BuscaDadosColeta(1509));
            // buscaIntegracao also returns null for an id that has no log row.
            Assert.Null(new BLL.Manutencao.IntegracaoIntechLog_Veiculo().buscaIntegracao(1509));
        }
    }
}
