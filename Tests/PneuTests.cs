/*
 * Exercise the tyre tables and the tyre-integration layer against the shared database. The
 * constructor wipes everything tied to configuration 1601, group 106 and the J1 codes before every
 * test. It then seeds vehicle JOB1601 and the chain from its vehicle type 16 to external type TV16
 * and integration type 160101. Tests write through the BLL classes and check rows with direct SQL,
 * or build Aferineu request bodies from stored records and compare their JSON serialisation.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tyre master data, its mappings to a tyre integration (configuration 1601), the tyre
    /// positions of a vehicle and of a vehicle type, and the Aferineu request bodies.
    /// </summary>
    [Collection("banco")]
    public class PneuTests
    {
        /// <summary>
        /// Fixed value for every dtinc and for the token validity, so stored dates can be compared
        /// exactly.
        /// </summary>
        private static readonly DateTime hoje = new DateTime(2025, 9, 1);

        public PneuTests()
        {
            // Tables whose rows carry idintegpneucfg directly, so one delete per table clears
            // them.
            string[] porConfiguracao = { "filial_integracaopneu", "marcapneu_integracaopneu", "modelopneu_integracaopneu", "pneu_integracaopneu", "tipoveiculo_integracaopneu",
                "veiculo_integracaopneu", "integracaopneu_afericoes", "integracaopneu_filial", "integracaopneu_marcapneu", "integracaopneu_modelopneu",
                "integracaopneu_motivodescartarpneu", "integracaopneu_motivotrocapneu", "integracaopneu_retornows" };
            // Runs as one batch. Children of integracaopneu_tipoveiculo are found through a
            // subselect on their parent's idintegpneucfg, so they must go before the parents.
            // JOB1601 gets tipoveiculo 16, numerofrota F16 and marcacaorodadasistema 123456, which
            // the Aferineu car body later shows as prefix and kilometer. Type 16 is mapped to
            // TV16, and TV16 is integration type 160101 described as Toco.
            Banco.executa(string.Concat(porConfiguracao.Select(t => "delete from public." + t + " where idintegpneucfg = 1601;"))
                + "delete from public.integracaopneu_tipoveiculopneu where idintegpneutpveic in (select id from public.integracaopneu_tipoveiculo where idintegpneucfg = 1601);"
                + "delete from public.integracaopneu_tipoveiculo where idintegpneucfg = 1601;"
                + "delete from public.integracaopneu_configuracao where id = 1601; delete from public.integracaopneu_urlwebservice where id = 1601; delete from public.integracaopneu where id = 1601;"
                + "delete from public.pneu where grupo = 106; delete from public.modelopneu where codigo like 'J1%'; delete from public.marcapneu where codigo like 'J1%';"
                + "delete from public.veiculo where placa = 'JOB1601'; delete from public.filial where grupo = 106;"
                + "insert into public.veiculo (placa, filial, tipoveiculo, tipofrota, ativoinativo, numerofrota, marcacaorodadasistema) values ('JOB1601', 1, 16, 1, 1, 'F16', 123456);"
                + "insert into public.tipoveiculo_integracaopneu (id, idintegpneucfg, codigotipoveiculo, codigoexterno, dtinc) values (160101, 1601, 16, 'TV16', now());"
                + "insert into public.integracaopneu_tipoveiculo (id, idintegpneucfg, codigoexterno, descricao, dtinc) values (160101, 1601, 'TV16', 'Toco', now())");
        }

        /// <summary>
        /// The key the insert got is the last number of the table's series, and the row is stored
        /// under it.
        /// </summary>
        private static void chaveDaSequencia(string tabela, int id)
        {
            // sequencia keeps the series' current value under the schema-qualified table name, so
            // a match shows Incluir took its key from the series.
            Assert.Equal(id, Banco.valor("select valor from public.sequencia where nome = 'public." + tabela + "'"));
            // count(*) comes back as a long, hence 1L.
            Assert.Equal(1L, Banco.valor("select count(*) from public." + tabela + " where idintegpneucfg = 1601 and id = " + id));
        }

        [Fact]
        public void marcaModeloEPneuSaoGravadosAtualizadosELidos()
        {
            // Created in dependency order: the model names the brand's code and the tyre names the
            // model's code.
            new BLL.MarcaPneu().Incluir(new Model.MarcaPneu() { codigo = "J1M", descricao = "Marca", ativoinativo = 1, dtinc = hoje });
            new BLL.ModeloPneu().Incluir(new Model.ModeloPneu() { codigo = "J1X", marcapneu = "J1M", fabricante = "Fab", tipo = 1, ativoinativo = 1, dtinc = hoje });
            new BLL.Pneu().Incluir(new Model.Pneu() { grupo = 106, empresa = 1, numerofogo = "F001", filial = 1, modelopneu = "J1X", dot = "2319", dtinc = hoje });
            var marca = new BLL.MarcaPneu().Select("J1M");
            marca.descricao = "Marca Nova";
            new BLL.MarcaPneu().Atualizar(marca);
            var modelo = new BLL.ModeloPneu().Select("J1X");
            modelo.ativoinativo = 2;
            new BLL.ModeloPneu().Atualizar(modelo);
            // Tyres are read by grupo, empresa and numerofogo.
            var pneu = new BLL.Pneu().Select(106, 1, "F001");
            pneu.veiculo = "JOB1601";
            pneu.posicao = 1;
            // The whole object read back is saved, so fields not set here, such as dot, must keep
            // their values.
            new BLL.Pneu().Atualizar(pneu);

            Assert.Equal(1L, Banco.valor("select count(*) from public.marcapneu where codigo = 'J1M' and descricao = 'Marca Nova'"));
            // ativoinativo changed while marcapneu kept its value.
            Assert.Equal(1L, Banco.valor("select count(*) from public.modelopneu where codigo = 'J1X' and ativoinativo = 2 and marcapneu = 'J1M'"));
            Assert.Equal(1L, Banco.valor("select count(*) from public.pneu where grupo = 106 and numerofogo = 'F001' and veiculo = 'JOB1601' and posicao = 1 and dot = '2319'"));
            // The predicate overloads are checked after the key-based ones; Single also shows no
            // duplicate was created.
            Assert.Equal("Marca Nova", new BLL.MarcaPneu().Select(x => x.codigo.StartsWith("J1")).Single().descricao);
            Assert.Equal("J1X", new BLL.ModeloPneu().Select(x => x.marcapneu == "J1M").Single().codigo);
            Assert.Equal("F001", new BLL.Pneu().Select(x => x.grupo == 106 && x.veiculo == "JOB1601").Single().numerofogo);
        }

        [Fact]
        public void mapeamentosDaIntegracaoSaoIncluidosComChaveDaSequenciaEAtualizados()
        {
            // The caller's id of -1 is expected to be replaced by the series' next value, which
            // chaveDaSequencia checks through the returned object.
            chaveDaSequencia("filial_integracaopneu", new BLL.Filial_IntegracaoPneu().Incluir(new Model.Filial_IntegracaoPneu() { id = -1, idintegpneucfg = 1601, grupo = 106, empresa = 1, filial = 1, codigoexterno = "ORG1", dtinc = hoje }).id);
            // The brand, model, tyre and vehicle codes mapped here are not created in this test,
            // and the inserts still succeed without those rows.
            chaveDaSequencia("marcapneu_integracaopneu", new BLL.MarcaPneu_IntegracaoPneu().Incluir(new Model.MarcaPneu_IntegracaoPneu() { idintegpneucfg = 1601, codigomarcapneu = "J1M", codigoexterno = "B1", dtinc = hoje }).id);
            chaveDaSequencia("modelopneu_integracaopneu", new BLL.ModeloPneu_IntegracaoPneu().Incluir(new Model.ModeloPneu_IntegracaoPneu() { idintegpneucfg = 1601, codigomodelopneu = "J1X", codigoexterno = "M1", dtinc = hoje }).id);
            chaveDaSequencia("pneu_integracaopneu", new BLL.Pneu_IntegracaoPneu().Incluir(new Model.Pneu_IntegracaoPneu() { idintegpneucfg = 1601, grupo = 106, empresa = 1, numerofogo = "F001", codigoexterno = "P1", dtinc = hoje }).id);
            chaveDaSequencia("tipoveiculo_integracaopneu", new BLL.TipoVeiculo_IntegracaoPneu().Incluir(new Model.TipoVeiculo_IntegracaoPneu() { idintegpneucfg = 1601, codigotipoveiculo = 17, codigoexterno = "TV17", dtinc = hoje }).id);
            chaveDaSequencia("veiculo_integracaopneu", new BLL.Veiculo_IntegracaoPneu().Incluir(new Model.Veiculo_IntegracaoPneu() { idintegpneucfg = 1601, placa = "JOB1601", codigoexterno = "C1", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_afericoes", new BLL.IntegracaoPneu_Afericoes().Incluir(new Model.IntegracaoPneu_Afericoes() { idintegpneucfg = 1601, identificadorafericao = "A1", placa = "JOB1601", pressaopneu = 110.5m, dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_filial", new BLL.IntegracaoPneu_Filial().Incluir(new Model.IntegracaoPneu_Filial() { idintegpneucfg = 1601, codigoexterno = "ORG1", descricao = "Matriz", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_marcapneu", new BLL.IntegracaoPneu_MarcaPneu().Incluir(new Model.IntegracaoPneu_MarcaPneu() { idintegpneucfg = 1601, codigoexterno = "B1", descricao = "Marca", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_modelopneu", new BLL.IntegracaoPneu_ModeloPneu().Incluir(new Model.IntegracaoPneu_ModeloPneu() { idintegpneucfg = 1601, codigoexterno = "M1", codigoexternomarcapneu = "B1", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_motivodescartarpneu", new BLL.IntegracaoPneu_MotivoDescartarPneu().Incluir(new Model.IntegracaoPneu_MotivoDescartarPneu() { idintegpneucfg = 1601, codigoexterno = "D1", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_motivotrocapneu", new BLL.IntegracaoPneu_MotivoTrocaPneu().Incluir(new Model.IntegracaoPneu_MotivoTrocaPneu() { idintegpneucfg = 1601, codigoexterno = "T1", dtinc = hoje }).id);
            // operacao stores the enum's integer value.
            chaveDaSequencia("integracaopneu_retornows", new BLL.IntegracaoPneu_RetornoWS().Incluir(new Model.IntegracaoPneu_RetornoWS() { idintegpneucfg = 1601, operacao = (int)Model.Enums.IntegracaoPneuOperacao.Enviar_Pneu, enviows = "{}", dtinc = hoje }).id);
            chaveDaSequencia("integracaopneu_tipoveiculo", new BLL.IntegracaoPneu_TipoVeiculo().Incluir(new Model.IntegracaoPneu_TipoVeiculo() { idintegpneucfg = 1601, codigoexterno = "TV17", totalpneu = 6, dtinc = hoje }).id);

            var filiais = new BLL.Filial_IntegracaoPneu();
            // Found by its external code, changed and saved; reading back by id below confirms
            // Atualizar wrote to the same row.
            var filial = filiais.Select(x => x.idintegpneucfg == 1601 && x.codigoexterno == "ORG1").Single();
            filial.codigoexterno = "ORG2";
            filiais.Atualizar(filial);
            var motivo = new BLL.IntegracaoPneu_MotivoTrocaPneu().Select(x => x.idintegpneucfg == 1601).Single();
            motivo.descricao = "Desgaste";
            new BLL.IntegracaoPneu_MotivoTrocaPneu().Atualizar(motivo);

            Assert.Equal("ORG2", filiais.Select(filial.id).codigoexterno);
            Assert.Equal("Desgaste", new BLL.IntegracaoPneu_MotivoTrocaPneu().Select(motivo.id).descricao);
            // The decimal pressure comes back with its fraction intact.
            Assert.Equal(110.5m, new BLL.IntegracaoPneu_Afericoes().Select(x => x.idintegpneucfg == 1601).Single().pressaopneu);
        }

        [Fact]
        public void configuracaoEEnderecosDaIntegracaoSaoLidosEAConfiguracaoAtualizada()
        {
            // Integration, web service addresses and a configuration for group 106, empresa 1 all
            // use id 1601, which the constructor's cleanup removes again.
            Banco.executa("insert into public.integracaopneu (id, descricao, ativoinativo, dtinc) values (1601, 'Aferineu J1', 1, now());"
                + "insert into public.integracaopneu_urlwebservice (id, idintegracaopneu, urlproducao, urlhomologacao, dtinc) values (1601, 1601, 'http://127.0.0.1:1/prod', 'http://127.0.0.1:1/homolog', now());"
                + "insert into public.integracaopneu_configuracao (id, grupo, empresa, idintegracaopneu, tiposervidorintegracao, usuarioacesso, integrarautomaticamentefilial, integrarautomaticamentepneu, integrarautomaticamentemarcamodelopneu, dtinc)"
                + " values (1601, 106, 1, 1601, 2, 'usuario', 1, 1, 2, now())");
            var configuracoes = new BLL.IntegracaoPneu_Configuracao();

            var configuracao = configuracoes.Select(x => x.grupo == 106 && x.empresa == 1).Single();
            configuracao.tokengerado = "tk";
            configuracao.dtvalidadetokengerado = hoje;
            // Only the token fields change; the SQL check below also confirms usuarioacesso kept
            // its value.
            configuracoes.Atualizar(configuracao);

            // Follows idintegracaopneu from the configuration to the integration record.
            Assert.Equal("Aferineu J1", new BLL.BLLIntegracaoPneu().Select(x => x.id == configuracao.idintegracaopneu).Single().descricao);
            Assert.Equal("http://127.0.0.1:1/homolog", new BLL.IntegracaoPneu_UrlWebService().Select(x => x.idintegracaopneu == 1601).Single().urlhomologacao);
            Assert.Equal("tk", configuracoes.Select(1601).tokengerado);
            // dtvalidadetokengerado is compared to the day of hoje written as text.
            Assert.Equal(1L, Banco.valor("select count(*) from public.integracaopneu_configuracao where id = 1601 and tokengerado = 'tk' and dtvalidadetokengerado = '2025-09-01' and usuarioacesso = 'usuario'"));
        }

        [Fact]
        public void jsonDoTipoDeVeiculoGravaEAtualizaSuasPosicoes()
        {
            var pneus = new BLL.Pneu();

            // First call stores positions 1 and 2 for integration type 160101, seeded in the
            // constructor.
            pneus.IntegracaoPneuTipoVeiculoPneuProcessarJson(160101, "[{\"position\": 1, \"description\": \"Dianteiro\"}, {\"position\": 2, \"description\": \"Traseiro\"}]");
            // Position 2 already exists and gets its new description, and position 3 is new.
            // Position 1, absent from this JSON, is expected to stay. The return is every position
            // of the type ordered by position.
            var posicoes = pneus.IntegracaoPneuTipoVeiculoPneuProcessarJson(160101, "[{\"position\": 2, \"description\": \"Traseiro esquerdo\"}, {\"position\": 3, \"description\": \"Traseiro direito\"}]");

            Assert.Equal(new[] { "1 Dianteiro", "2 Traseiro esquerdo", "3 Traseiro direito" }, posicoes.Select(x => x.posicao + " " + x.descricao));
            Assert.Equal("1 Dianteiro,2 Traseiro esquerdo,3 Traseiro direito", Banco.valor("select string_agg(posicao || ' ' || descricao, ',' order by posicao) from public.integracaopneu_tipoveiculopneu where idintegpneutpveic = 160101"));
            // The returned objects carry the ids of the stored rows.
            Assert.Equal(posicoes.Select(x => x.id), new BLL.IntegracaoPneu_TipoVeiculoPneu().Select(x => x.idintegpneutpveic == 160101).OrderBy(x => x.posicao).Select(x => x.id));
        }

        [Fact]
        public void posicoesDoVeiculoTrazemOPneuMontadoEmCadaUma()
        {
            // Seeds positions 1 and 2 of type 160101 and three tyres: F001 of empresa 1 at
            // position 2, F002 of empresa 1 not mounted, and F003 at position 1 but under empresa
            // 2. Only F001 has an external code under configuration 1601.
            Banco.executa("insert into public.integracaopneu_tipoveiculopneu (id, idintegpneutpveic, posicao, descricao, dtinc) values (160101, 160101, 1, 'Dianteiro', now()), (160102, 160101, 2, 'Traseiro', now());"
                + "insert into public.pneu (grupo, empresa, numerofogo, filial, veiculo, posicao, dtinc) values (106, 1, 'F001', 1, 'JOB1601', 2, now()), (106, 1, 'F002', 1, null, null, now()), (106, 2, 'F003', 1, 'JOB1601', 1, now());"
                + "insert into public.pneu_integracaopneu (id, idintegpneucfg, grupo, empresa, numerofogo, codigoexterno, dtinc) values (160101, 1601, 106, 1, 'F001', 'P1', now())");

            // JOB1601 reaches type 160101 through the rows the constructor seeds.
            var posicoes = new BLL.Pneu().PneuRetornarPosicoes(106, 1, "JOB1601", 1601);

            // Position 1 is expected with no tyre because F003 belongs to another empresa, and
            // position 2 carries F001 with its external code P1.
            Assert.Equal(new[] { "1 Dianteiro - -", "2 Traseiro F001 P1" }, posicoes.Select(x => x.posicao + " " + x.descricao + " " + (x.numerofogo ?? "-") + " " + (x.codigoexternopneu ?? "-")));
        }

        [Fact]
        public void veiculoOuTipoDesconhecidoNaoTrazNemGravaPosicoes()
        {
            var pneus = new BLL.Pneu();

            // An unknown plate gives an empty list.
            Assert.Empty(pneus.PneuRetornarPosicoes(106, 1, "SEM0000", 1601));
            // Configuration 1602 has no vehicle type mapping, so the result is empty rather than
            // null.
            Assert.Empty(pneus.PneuRetornarPosicoes(106, 1, "JOB1601", 1602));
            // For a type id with no row the JSON is not processed: the method returns null and
            // stores no positions.
            Assert.Null(pneus.IntegracaoPneuTipoVeiculoPneuProcessarJson(169999, "[{\"position\": 1, \"description\": \"Dianteiro\"}]"));
            Assert.Equal(0L, Banco.valor("select count(*) from public.integracaopneu_tipoveiculopneu where idintegpneutpveic = 169999"));
        }

        [Fact]
        public void corposDoAferineuSaoMontadosDosCadastrosEMapeamentos()
        {
            // Seeds filial 1 with a nickname, a brand and a model, F001 mounted on JOB1601 with a
            // dot, and F002 in stock with no vehicle, position or dot.
            Banco.executa("insert into public.filial (grupo, empresa, codigo, apelido) values (106, 1, 1, 'Matriz J1');"
                + "insert into public.marcapneu (codigo, descricao, ativoinativo, dtinc) values ('J1M', 'Marca J1', 1, now());"
                + "insert into public.modelopneu (codigo, marcapneu, tipo, ativoinativo, dtinc) values ('J1X', 'J1M', 1, 1, now());"
                + "insert into public.pneu (grupo, empresa, numerofogo, filial, modelopneu, veiculo, posicao, dot, dtinc) values (106, 1, 'F001', 1, 'J1X', 'JOB1601', 1, '2319', now()), (106, 1, 'F002', 1, 'J1X', null, null, null, now())");
            var veiculo = new DAL.Repositorio.Veiculo().select("JOB1601");
            // Mapping 160101 is the constructor's link from type 16 to TV16.
            var tipo = new BLL.TipoVeiculo_IntegracaoPneu().Select(160101);
            var montado = new BLL.Pneu().Select(106, 1, "F001");
            var estoque = new BLL.Pneu().Select(106, 1, "F002");

            // Each generator builds its body from the records; the external ids of organization,
            // brand and model come from the caller.
            var carro = new BLL.IntegracaoPneu.Aferineu.PostCars().GerarPostCars(veiculo, tipo);
            var organizacao = new BLL.IntegracaoPneu.Aferineu.PostOrganizations().GerarPostOrganizations(new BLL.Filial().Select(106, 1, 1));
            var marca = new BLL.IntegracaoPneu.Aferineu.PostTireBrands().GerarPostTireBrands(new BLL.MarcaPneu().Select("J1M"));
            var modelo = new BLL.IntegracaoPneu.Aferineu.PostTireModels().GerarPostTireModels(new BLL.ModeloPneu().Select("J1X"), "B1");
            var pneu = new BLL.IntegracaoPneu.Aferineu.PostTires().GerarPostTires(montado, "ORG1", "M1");

            // kilometer is marcacaorodadasistema serialised as a string, prefix is numerofrota,
            // and car_type refers to external type TV16.
            Assert.Equal("{\"plate\":\"JOB1601\",\"kilometer\":\"123456\",\"prefix\":\"F16\",\"car_type\":{\"eid\":\"TV16\"}}", JsonConvert.SerializeObject(carro));
            // The organization name comes from the filial's apelido, and logo is sent as null.
            Assert.Equal("{\"name\":\"Matriz J1\",\"logo\":null}", JsonConvert.SerializeObject(organizacao));
            Assert.Equal("{\"name\":\"Marca J1\"}", JsonConvert.SerializeObject(marca));
            // The model name is the model code, and the brand is referred to by the external id
            // passed in.
            Assert.Equal("{\"name\":\"J1X\",\"tire_brand\":{\"eid\":\"B1\"}}", JsonConvert.SerializeObject(modelo));
            // Although F001 is mounted, car and position are null; the mounted tyre gets
            // tire_status 2.
            Assert.Equal("{\"number\":\"F001\",\"organization\":{\"eid\":\"ORG1\"},\"car\":null,\"tire_status\":{\"eid\":\"2\"},\"tire_model\":{\"eid\":\"M1\"},\"position\":null,\"dot\":\"2319\",\"grooves\":null}", JsonConvert.SerializeObject(pneu));
            // F002, with no vehicle, gets tire_status 3.
            Assert.Equal("3", new BLL.IntegracaoPneu.Aferineu.PostTires().GerarPostTires(estoque, "ORG1", "M1").tire_status.eid);
            // An empty brand external id leaves tire_brand null.
            Assert.Null(new BLL.IntegracaoPneu.Aferineu.PostTireModels().GerarPostTireModels(new BLL.ModeloPneu().Select("J1X"), "").tire_brand);
            // The change, include and remove bodies only echo their arguments.
            Assert.Equal("{\"tire1\":\"P1\",\"tire2\":\"P2\",\"reason\":4}", JsonConvert.SerializeObject(new BLL.IntegracaoPneu.Aferineu.PostChangeTire().GerarPostChangeTire("P1", "P2", 4)));
            Assert.Equal("{\"position\":3,\"reason\":1}", JsonConvert.SerializeObject(new BLL.IntegracaoPneu.Aferineu.PostIncludeTire().GerarPostIncludeTire(3, 1)));
            Assert.Equal("{\"reason\":2}", JsonConvert.SerializeObject(new BLL.IntegracaoPneu.Aferineu.PostRemoveTire().GerarPostRemoveTire(2)));
        }
    }
}
