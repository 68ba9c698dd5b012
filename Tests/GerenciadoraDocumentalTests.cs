/*
 * Integration tests for the vehicle document tables, run against the shared database. A helper
 * clears one vehicle by RENAVAM and reseeds it with one IPVA row and one DPVAT row. One test reads
 * and updates each row through its BLL class, then checks the stored columns with raw SQL. The
 * other test checks which due dates the IPVA/DPVAT look-up matches.
 */
using System;
using Model.Ixlanor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so tests that write the same
    /// database tables cannot interleave.
    /// </summary>
    [Collection("banco")]
    public class GerenciadoraDocumentalTests
    {
        /// <summary>
        /// This is read once, when the class is first used, so every row seeded in a run shares the
        /// same base date.
        /// </summary>
        private static readonly DateTime hoje = DateTime.Today;

        /// <summary>
        /// A vehicle look-up of this RENAVAM with one IPVA row (instalment 2 due on Feb 10, single
        /// payment on Jan 20, without discount on Jan 31) and one DPVAT row (due on Mar 1).
        /// </summary>
        private static long documentos(string renavam)
        {
            // Child rows are deleted before vehicle rows because the child deletes find their rows
            // through the vehicle ids. Deleting the vehicles first would make those subqueries
            // empty and leave the IPVA and DPVAT rows behind.
            Banco.executa("delete from ixlanor.gerenciadoradocumentalveiculo_ipva where idgerenciadoradocumentalveiculo in (select id from ixlanor.gerenciadoradocumentalveiculo where codigorenavam = '" + renavam + "');"
                + "delete from ixlanor.gerenciadoradocumentalveiculo_dpvat where idgerenciadoradocumentalveiculo in (select id from ixlanor.gerenciadoradocumentalveiculo where codigorenavam = '" + renavam + "');"
                + "delete from ixlanor.gerenciadoradocumentalveiculo where codigorenavam = '" + renavam + "'");
            // The Id of the returned vehicle is the link written into both child rows.
            GerenciadoraDocumentalVeiculo veiculo = new BLL.Ixlanor.GerenciadoraDocumentalVeiculo().Incluir(new GerenciadoraDocumentalVeiculo { Placa = "JTB7B01", CodigoRenavam = renavam, DtBase = hoje, Metodo = 1, DtInc = DateTime.Now });
            new BLL.Ixlanor.GerenciadoraDocumentalVeiculoIpva().Incluir(new GerenciadoraDocumentalVeiculoIPVA
            {
                IdGerenciadoraDocumentalVeiculo = veiculo.Id, DtBase = hoje, DtInc = DateTime.Now,
                NumeroCota = 2, ValorCota = 350.10m, VencimentoCota = new DateTime(2026, 2, 10),
                ValorCotaUnica = 1600m, VencimentoCotaUnica = new DateTime(2026, 1, 20),
                ValorCotaUnicaSemDesconto = 1750.50m, VencimentoCotaUnicaSemDesconto = new DateTime(2026, 1, 31)
            });
            new BLL.Ixlanor.GerenciadoraDocumentalVeiculoDpvat().Incluir(new GerenciadoraDocumentalVeiculoDpvat { IdGerenciadoraDocumentalVeiculo = veiculo.Id, DtBase = hoje, Valor = 5.23m, DtVencimento = new DateTime(2026, 3, 1), DtInc = DateTime.Now });
            return veiculo.Id;
        }

        [Fact]
        public void documentosDoVeiculoSaoIncluidosLidosEAtualizados()
        {
            // Each test uses its own RENAVAM, so neither test clears the other's rows.
            long id = documentos("71000000001");
            // Because documentos clears the tables first, this vehicle has exactly one IPVA row
            // and one DPVAT row, so each scalar query returns that single id.
            long idIpva = (long)Banco.valor("select id from ixlanor.gerenciadoradocumentalveiculo_ipva where idgerenciadoradocumentalveiculo = " + id);
            long idDpvat = (long)Banco.valor("select id from ixlanor.gerenciadoradocumentalveiculo_dpvat where idgerenciadoradocumentalveiculo = " + id);

            var bllVeiculo = new BLL.Ixlanor.GerenciadoraDocumentalVeiculo();
            GerenciadoraDocumentalVeiculo veiculo = bllVeiculo.select(id);
            Assert.Equal("JTB7B01", veiculo.Placa);
            veiculo.Metodo = 2;
            bllVeiculo.Atualizar(veiculo);

            var bllIpva = new BLL.Ixlanor.GerenciadoraDocumentalVeiculoIpva();
            GerenciadoraDocumentalVeiculoIPVA ipva = bllIpva.select(idIpva);
            Assert.Equal(350.10m, ipva.ValorCota);
            ipva.ValorCota = 360m;
            bllIpva.Atualizar(ipva);

            var bllDpvat = new BLL.Ixlanor.GerenciadoraDocumentalVeiculoDpvat();
            GerenciadoraDocumentalVeiculoDpvat dpvat = bllDpvat.select(idDpvat);
            Assert.Equal(new DateTime(2026, 3, 1), dpvat.DtVencimento);
            dpvat.Valor = 6m;
            bllDpvat.Atualizar(dpvat);

            // The stored values are compared as boxed objects, so the column types must match as
            // well as the values. Metodo must come back as an int and the amounts as decimals.
            Assert.Equal(2, Banco.valor("select metodo from ixlanor.gerenciadoradocumentalveiculo where id = " + id));
            Assert.Equal(360m, Banco.valor("select valorcota from ixlanor.gerenciadoradocumentalveiculo_ipva where id = " + idIpva));
            Assert.Equal(6m, Banco.valor("select valor from ixlanor.gerenciadoradocumentalveiculo_dpvat where id = " + idDpvat));
            // An id that no row has yields null rather than an exception.
            Assert.Null(bllVeiculo.select(-1));
        }

        [Fact]
        public void consultaIpvaDpvatPeloVencimentoDaParcela()
        {
            documentos("71000000002");
            var bll = new BLL.Ixlanor.GerenciadoraDocumentalVeiculoIpva();

            // The third argument picks IPVA (1) or DPVAT (2). For IPVA the fourth argument picks
            // the column matched, as the seeded dates show: 1 is the instalment due date, 2 the
            // single payment date and 3 the date without discount.
            Assert.NotNull(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 2, 10), 1, 1));
            Assert.NotNull(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 1, 20), 1, 2));
            Assert.NotNull(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 1, 31), 1, 3));
            Assert.NotNull(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 3, 1), 2, 0));
            // No match is found when a seeded date belongs to another column or to the other
            // table, or when the RENAVAM has no vehicle.
            Assert.Null(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 1, 20), 1, 1));
            Assert.Null(bll.GetExisteIpvaDpvatVencimento("71000000002", new DateTime(2026, 2, 10), 2, 0));
            Assert.Null(bll.GetExisteIpvaDpvatVencimento("71000000009", new DateTime(2026, 2, 10), 1, 1));
        }
    }
}
