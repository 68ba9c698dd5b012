/*
 * Tests for replicating reference catalogues into the database. incluirAtualizarRegistros takes a
 * list and inserts new keys or updates existing ones, and the tests then read the rows back
 * through SQL and the BLL lookups. Each test first deletes and reseeds its own ids, so reruns
 * start from the same rows. One test checks that a list with an item that cannot be saved leaves
 * none of its rows behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Replication of reference catalogues: toll plazas and the service registry, its parameters
    /// and versions (what changed since a date is read; a list is inserted or updated row by row).
    /// </summary>
    [Collection("banco")]
    public class CatalogoTests
    {
        [Fact]
        public void pracasDePedagioSaoGravadasEAsAlteradasDesdeADataVoltamComSeusValores()
        {
            // Seeds plaza 1501 and its value 150101 so the call updates them, while 1502 and its
            // two values are inserted.
            Banco.executa("delete from public.pracapedagiovalor where idpracapedagio in (1501, 1502); delete from public.pracapedagio where id in (1501, 1502);"
                + "insert into public.pracapedagio (id, ativoinativo, dtinc) values (1501, 1, '2020-01-01');"
                + "insert into public.pracapedagiovalor (id, idpracapedagio, dtinc) values (150101, 1501, '2020-01-01')");
            // Cut-off for buscarTodos: the assertions expect back only rows whose inclusion or
            // alteration falls after it.
            var desde = new DateTime(2025, 6, 1);
            var existente = new Model.PracaPedagio() { id = 1501, ativoInativo = 2, dtinc = new DateTime(2020, 1, 1), dtAlt = new DateTime(2025, 7, 1), dtinativo = new DateTime(2025, 7, 1) };
            existente.pRacaPedagioValor_idpRacaPedagio.Add(new Model.PracaPedagioValor() { id = 150101, idpRacaPedagio_id = 1501, dtinc = new DateTime(2020, 1, 1), dtAlt = new DateTime(2025, 7, 1) });
            var nova = new Model.PracaPedagio() { id = 1502, ativoInativo = 1, dtinc = new DateTime(2025, 8, 1) };
            nova.pRacaPedagioValor_idpRacaPedagio.Add(new Model.PracaPedagioValor() { id = 150201, idpRacaPedagio_id = 1502, dtinc = new DateTime(2025, 8, 1) });
            // This value is dated before the cut-off while its plaza is after it, which checks
            // that values are filtered one by one.
            nova.pRacaPedagioValor_idpRacaPedagio.Add(new Model.PracaPedagioValor() { id = 150202, idpRacaPedagio_id = 1502, dtinc = new DateTime(2020, 1, 1) });

            // Plaza 1501 is rewritten with status 2 and an inactivation date, and each plaza's
            // value list is saved with it.
            new BLL.PracaPedagio().incluirAtualizarRegistros(new List<Model.PracaPedagio>() { existente, nova });

            // In SQL, and binds tighter than or, so this counts 1501 with the updated status and
            // date plus 1502 with status 1.
            Assert.Equal(2L, Banco.valor("select count(*) from public.pracapedagio where id = 1501 and ativoinativo = 2 and dtalt = '2025-07-01' or id = 1502 and ativoinativo = 1"));
            // The updated value has dtalt set, and both new values count by their parent id.
            Assert.Equal(3L, Banco.valor("select count(*) from public.pracapedagiovalor where id in (150101, 150201, 150202) and (dtalt is not null or idpracapedagio = 1502)"));
            var lidas = new BLL.PracaPedagio().buscarTodos(desde).Where(x => x.id == 1501 || x.id == 1502).OrderBy(x => x.id).ToList();
            Assert.Equal(new long[] { 1501, 1502 }, lidas.Select(x => x.id));
            // 150101 comes back because its alteration is after the cut-off, although its
            // inclusion is not.
            Assert.Equal(new long[] { 150101 }, lidas[0].pRacaPedagioValor_idpRacaPedagio.Select(x => x.id));
            // 150202 is left out because it has no alteration and its inclusion precedes the
            // cut-off.
            Assert.Equal(new long[] { 150201 }, lidas[1].pRacaPedagioValor_idpRacaPedagio.Select(x => x.id));
        }

        [Fact]
        public void servicosSaoIncluidosOuAtualizadosELidosTodos()
        {
            // Service 1501 starts as 'Antigo' at version 1.0, so the list updates it and inserts
            // 1502.
            Banco.executa("delete from manutencao.gerenciamentoservico_parametro where codigoservico in (1501, 1502); delete from manutencao.gerenciamentoservico where codigoservico in (1501, 1502);"
                + "insert into manutencao.gerenciamentoservico (codigoservico, nome, versao) values (1501, 'Antigo', '1.0')");
            var lista = new List<Model.Manutencao.GerenciamentoServico>()
            {
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1501, nome = "Replicado", versao = "2.0", tipo = 1, ativoInativo = 2, dtinativo = new DateTime(2025, 1, 1) },
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1502, nome = "Novo", versao = "1.0", tipo = 2, ativoInativo = 1 }
            };

            // One call handles both the update of 1501 and the insert of 1502.
            new BLL.Manutencao.GerenciamentoServico().incluirAtualizarRegistros(lista);

            // Every replicated field, including the inactivation state and date, must be
            // overwritten.
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.gerenciamentoservico where codigoservico = 1501 and nome = 'Replicado' and versao = '2.0' and ativoinativo = 2 and dtinativo = '2025-01-01'"));
            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.gerenciamentoservico where codigoservico = 1502 and nome = 'Novo' and tipo = 2"));
            // buscaListaServico reads back all services, and Single also proves that each code
            // appears once.
            var servicos = new BLL.Manutencao.GerenciamentoServico().buscaListaServico();
            Assert.Equal("Replicado", servicos.Single(x => x.codigoServico == 1501).nome);
            Assert.Equal("Novo", servicos.Single(x => x.codigoServico == 1502).nome);
        }

        [Fact]
        public void servicoRepetidoNaListaFicaComOsUltimosValores()
        {
            Banco.executa("delete from manutencao.gerenciamentoservico where codigoservico = 1505");
            var lista = new List<Model.Manutencao.GerenciamentoServico>()
            {
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1505, nome = "Primeiro", tipo = 1, ativoInativo = 1 },
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1505, nome = "Segundo", tipo = 1, ativoInativo = 1 }
            };

            // Both items share code 1505 and are written in list order.
            new BLL.Manutencao.GerenciamentoServico().incluirAtualizarRegistros(lista);

            // string_agg over all rows equals "Segundo" only if one row remains, so the second
            // item updated the first instead of adding a duplicate.
            Assert.Equal("Segundo", Banco.valor("select string_agg(nome, ',') from manutencao.gerenciamentoservico where codigoservico = 1505"));
        }

        [Fact]
        public void listaComItemQueNaoPodeSerGravadoEDesfeitaEAvisadaAoChamador()
        {
            // Setup keeps 1506 as a saved service and removes 1507, 1508 and plazas 1506 and 1507,
            // so each failing list holds one item that could be saved and one that cannot.
            Banco.executa("delete from manutencao.gerenciamentoservico_parametro where codigoservico in (1506, 1507); delete from manutencao.gerenciamentoservico where codigoservico in (1506, 1507, 1508);"
                + "delete from public.pracapedagio where id in (1506, 1507);"
                + "insert into manutencao.gerenciamentoservico (codigoservico, nome) values (1506, 'Gravado')");

            // A service needs a name; a parameter needs a registered service; a plaza comes with its list of values.
            Assert.ThrowsAny<Exception>(() => new BLL.Manutencao.GerenciamentoServico().incluirAtualizarRegistros(new List<Model.Manutencao.GerenciamentoServico>()
            {
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1507, nome = "Novo", tipo = 1, ativoInativo = 1 },
                new Model.Manutencao.GerenciamentoServico() { codigoServico = 1506, tipo = 1, ativoInativo = 1 }
            }));
            // Service 1508 was deleted above, so its parameter cannot be saved, while the 1506
            // parameter could.
            Assert.ThrowsAny<Exception>(() => new BLL.Manutencao.GerenciamentoServico_Parametro().incluirAtualizarRegistros(new List<Model.Manutencao.GerenciamentoServico_Parametro>()
            {
                new Model.Manutencao.GerenciamentoServico_Parametro() { codigoservico = 1506, nomeparametro = "URL", valorparametro = "nova", formatoparametro = 1, visivel = 1, lista = 2 },
                new Model.Manutencao.GerenciamentoServico_Parametro() { codigoservico = 1508, nomeparametro = "URL", valorparametro = "nova", formatoparametro = 1, visivel = 1, lista = 2 }
            }));
            // Plaza 1507 passes a null list of values, which makes the whole call fail.
            Assert.ThrowsAny<Exception>(() => new BLL.PracaPedagio().incluirAtualizarRegistros(new List<Model.PracaPedagio>()
            {
                new Model.PracaPedagio() { id = 1506, ativoInativo = 1, dtinc = new DateTime(2025, 8, 1) },
                new Model.PracaPedagio() { id = 1507, ativoInativo = 1, dtinc = new DateTime(2025, 8, 1), pRacaPedagioValor_idpRacaPedagio = null }
            }));

            // Only 1506 with its original name remains: the valid 1507 from the failed list was
            // not kept, so each list is undone as a whole.
            Assert.Equal("1506 Gravado", Banco.valor("select string_agg(codigoservico || ' ' || nome, ',') from manutencao.gerenciamentoservico where codigoservico in (1506, 1507)"));
            // Likewise, the 1506 parameter and plaza 1506 from the failed lists left no rows.
            Assert.Equal(0L, Banco.valor("select (select count(*) from manutencao.gerenciamentoservico_parametro where codigoservico = 1506) + (select count(*) from public.pracapedagio where id = 1506)"));
        }

        [Fact]
        public void parametrosDeUmServicoSaoGravadosEBuscadosPeloNome()
        {
            // Seeds service 1503 with an old URL parameter; the list then updates URL by name and
            // adds THREADS.
            Banco.executa("delete from manutencao.gerenciamentoservico_parametro where codigoservico = 1503; delete from manutencao.gerenciamentoservico where codigoservico = 1503;"
                + "insert into manutencao.gerenciamentoservico (codigoservico, nome) values (1503, 'ComParametros');"
                + "insert into manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, valorparametro) values (1503, 'URL', 'antiga')");
            var lista = new List<Model.Manutencao.GerenciamentoServico_Parametro>()
            {
                new Model.Manutencao.GerenciamentoServico_Parametro() { codigoservico = 1503, nomeparametro = "URL", valorparametro = "nova", formatoparametro = 1, visivel = 1, lista = 2 },
                new Model.Manutencao.GerenciamentoServico_Parametro() { codigoservico = 1503, nomeparametro = "THREADS", valorparametro = "4", formatoparametro = 2, visivel = 1, lista = 2 }
            };

            // Parameters are matched by service code and name, so URL replaces 'antiga' while
            // THREADS is new.
            new BLL.Manutencao.GerenciamentoServico_Parametro().incluirAtualizarRegistros(lista);

            // Descending order puts URL before THREADS, which fixes the expected text.
            Assert.Equal("URL=nova,THREADS=4", Banco.valor("select string_agg(nomeparametro || '=' || valorparametro, ',' order by nomeparametro desc) from manutencao.gerenciamentoservico_parametro where codigoservico = 1503"));
            var parametros = new BLL.Manutencao.GerenciamentoServico_Parametro();
            Assert.Equal("4", parametros.buscaParametro(1503, "THREADS").valorparametro);
            // An unknown parameter name gives null.
            Assert.Null(parametros.buscaParametro(1503, "AUSENTE"));
            // buscaListaServico returns the parameters of every service, so the filter keeps only
            // 1503.
            Assert.Equal(new[] { "nova", "4" }, parametros.buscaListaServico().Where(x => x.codigoservico == 1503).OrderByDescending(x => x.nomeparametro).Select(x => x.valorparametro));
        }

        [Fact]
        public void versoesSaoGravadasELidasAPartirDaSubrelease()
        {
            // Seeds version 150001 for service 1504 at subrelease 150; the list updates it and
            // inserts 150002 at subrelease 151.
            Banco.executa("delete from manutencao.gerenciamentoservico_versao where sequencia between 150001 and 150003;"
                + "insert into manutencao.gerenciamentoservico_versao (sequencia, codigoservico, versao, dtversao, subreleasesistema) values (150001, 1504, '1.0', '2025-01-01', 150)");
            var lista = new List<Model.Manutencao.GerenciamentoServicoVersao>()
            {
                new Model.Manutencao.GerenciamentoServicoVersao() { sequencia = 150001, codigoServico_id = 1504, versao = "1.1", dtVersao = new DateTime(2025, 1, 1), dtinc = new DateTime(2025, 1, 1), descricao = "corrigida", versaoSistema = "5", releaseSistema = "1", subReleaseSistema = 150 },
                new Model.Manutencao.GerenciamentoServicoVersao() { sequencia = 150002, codigoServico_id = 1504, versao = "2.0", dtVersao = new DateTime(2025, 2, 1), dtinc = new DateTime(2025, 2, 1), descricao = "nova", versaoSistema = "5", releaseSistema = "1", subReleaseSistema = 151 }
            };
            var versoes = new BLL.Manutencao.GerenciamentoServicoVersao();

            versoes.incluirAtualizarRegistros(lista);

            // Both versions now belong to 1504 and carry the replicated version texts.
            Assert.Equal("1.1,2.0", Banco.valor("select string_agg(versao, ',' order by sequencia) from manutencao.gerenciamentoservico_versao where sequencia in (150001, 150002) and codigoservico = 1504"));
            // Returns true with these versions stored.
            Assert.True(versoes.verificaListaservico());
            // The string argument acts as a starting subrelease: "151" keeps 150002 and drops
            // 150001, which is at 150.
            Assert.Equal(new long[] { 150002 }, versoes.buscaListaServico("151").Where(x => x.codigoServico_id == 1504).Select(x => x.sequencia));
            // "0" returns both 1504 versions.
            Assert.Equal(2, versoes.buscaListaServico("0").Count(x => x.codigoServico_id == 1504));
            // A subrelease above all stored ones gives null, not an empty list.
            Assert.Null(versoes.buscaListaServico("999999"));
        }
    }
}
