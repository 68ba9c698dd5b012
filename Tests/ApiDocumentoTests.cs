/*
 * Database tests for supplier registration through a JSON payload and for the sequence of pickup
 * events. The constructor resets grupo 810 and the supplier code before each test, so every test
 * starts from the same rows.
 */
using System;
using System.Linq;
using Model.ApiDocumento.Cadastro;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 10: the document API back end, a supplier sent as JSON and the events of a pickup.
    /// </summary>
    [Collection("banco")]
    public class ApiDocumentoTests
    {
        private const string Fornecedor = "81000002000190";
        private static readonly DateTime Evento = new DateTime(2026, 4, 5, 6, 7, 8);

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test, and
        /// afterwards only pickup numero 55 exists.
        /// </summary>
        public ApiDocumentoTests()
        {
            Banco.executa(@"delete from public.cadastro where codigo = '" + Fornecedor + @"';
                delete from public.coletaevento where grupo = 810; delete from public.coleta where grupo = 810;
                insert into public.coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) values (810, 1, 3, 1, 0, 1, 55);");
        }

        /// <summary>
        /// Builds a supplier payload in which only the operation letter in IncAltCon and the name
        /// vary; the tests use I, A, C and an invalid X.
        /// </summary>
        private static string json(string incAltCon, string razaoSocial)
        {
            return JsonConvert.SerializeObject(new JsonApiCadastroFornecedor() { IncAltCon = incAltCon, TipoCadastro = "J", NumeroCodigoCnpjCpf = Fornecedor, RazaoSocial = razaoSocial, UF = "SP", Cidade = "Campinas" });
        }

        [Fact]
        public void apiCadastroFornecedorIncluiEAltera()
        {
            var bll = new BLL.Cadastro();

            Assert.NotNull(bll.ApiCadastroFornecedor(json("I", "Transportes Alfa")));
            Assert.NotNull(bll.ApiCadastroFornecedor(json("A", "Transportes Alfa Ltda")));

            // The alteration replaced razaosocial, and the fornecedor column reads 1 after the API
            // calls.
            Assert.Equal("Transportes Alfa Ltda/SP/1", Banco.valor("select razaosocial || '/' || uf || '/' || fornecedor from public.cadastro where codigo = '" + Fornecedor + "'"));
            Assert.Equal(Fornecedor, bll.BuscarPorCodigo(Fornecedor).codigo);
            Assert.NotNull(bll.ApiCadastroFornecedor(json("C", null)));
        }

        [Fact]
        public void apiCadastroFornecedorRecusaOQueNaoConfere()
        {
            var bll = new BLL.Cadastro();

            // Before any include, alter and consult both fail; a second include of the same code,
            // an unknown letter and a payload without the other fields also fail.
            Assert.ThrowsAny<Exception>(() => bll.ApiCadastroFornecedor(json("A", "Nenhum")));
            Assert.ThrowsAny<Exception>(() => bll.ApiCadastroFornecedor(json("C", null)));
            bll.ApiCadastroFornecedor(json("I", "Transportes Alfa"));
            Assert.ThrowsAny<Exception>(() => bll.ApiCadastroFornecedor(json("I", "Outro")));
            Assert.ThrowsAny<Exception>(() => bll.ApiCadastroFornecedor(json("X", "Outro")));
            Assert.ThrowsAny<Exception>(() => bll.ApiCadastroFornecedor("{\"IncAltCon\":\"I\"}"));
            // None of the failures changed the name saved by the first include.
            Assert.Equal("Transportes Alfa", Banco.valor("select razaosocial from public.cadastro where codigo = '" + Fornecedor + "'"));
        }

        [Fact]
        public void eventosDaColetaSaoGuardados()
        {
            var bll = new BLL.Coleta();

            // Arguments 810,1,3,1,0,1,55 address the pickup the constructor inserted, and each
            // later call is dated an hour after the previous one.
            Assert.NotNull(bll.AssociarVeiculoColeta(810, 1, 3, 1, 0, 1, 55, "ABC1D23", "CAR0001", null, null, "12345678909", 1, Evento));
            Assert.NotNull(bll.PassarColeta(810, 1, 3, 1, 0, 1, 55, Evento.AddHours(1)));
            Assert.NotNull(bll.RealizarColeta(810, 1, 3, 1, 0, 1, 55, Evento.AddHours(2)));
            Assert.NotNull(bll.FinalizarColeta(810, 1, 3, 1, 0, 1, 55, Evento.AddHours(3)));

            // The four calls give acao 1 to 4 in sequence order, and the realization event keeps
            // its own timestamp, two hours after the first.
            Assert.Equal("1,2,3,4", Banco.valor("select string_agg(acao::text, ',' order by sequencia) from public.coletaevento where grupo = 810 and numero = 55"));
            Assert.Equal(Evento.AddHours(2), Banco.valor("select dtevento from public.coletaevento where grupo = 810 and acao = 3"));
            // The pickup row takes situacao 4 and the three codes passed to the association call.
            Assert.Equal("4/ABC1D23/CAR0001/12345678909", Banco.valor("select situacao || '/' || veiculo || '/' || carreta1 || '/' || motorista from public.coleta where grupo = 810 and numero = 55"));
            Assert.Equal(55, bll.BuscaPorChave(810, 1, 3, 1, 0, 1, 55).Numero);
        }

        [Fact]
        public void coletaInexistenteNaoGuardaEvento()
        {
            var bll = new BLL.Coleta();

            // Numero 56 was never inserted, so both calls return null and no event row appears.
            Assert.Null(bll.AssociarVeiculoColeta(810, 1, 3, 1, 0, 1, 56, "ABC1D23", null, null, null, "12345678909", 1, Evento));
            Assert.Null(bll.FinalizarColeta(810, 1, 3, 1, 0, 1, 56, Evento));
            Assert.Null(bll.BuscaPorChave(810, 1, 3, 1, 0, 1, 56));
            Assert.Equal(0L, Banco.valor("select count(*) from public.coletaevento where grupo = 810"));
        }
    }
}
