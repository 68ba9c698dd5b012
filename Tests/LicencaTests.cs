/*
 * Covers the distributed-product and licence business classes and the licence status check. limpa
 * removes products 1505 and 1506, their licences and the group-105 branches. It also makes sure
 * the settings table has a row and sets its client id there, which is the first thing the check
 * looks at. Each fact seeds rows with SQL and asserts the erro, autorizado and mensagem values
 * returned. Cases that are refused report erro true, while a missing licence reports erro false.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Distributed products, their licences and the licence check (TelnetoIntegra). The check is
    /// only run up to the token it cannot read: no token is made for it.
    /// </summary>
    [Collection("banco")]
    public class LicencaTests
    {
        /// <summary>
        /// The insert runs only when the table is empty, so the update that follows always has a
        /// row to set. A null id is written as SQL null.
        /// </summary>
        private static void limpa(long? idCliente)
        {
            Banco.executa("delete from manutencao.produtodistribuicao_licenca where idproddist in (1505, 1506); delete from manutencao.produtodistribuicao where id in (1505, 1506);"
                + "delete from public.filial where grupo = 105;"
                + "insert into public.aboutvalsalio (id) select 1 where not exists (select 1 from public.aboutvalsalio);"
                + "update public.aboutvalsalio set idclientetelnetointegra = " + (idCliente == null ? "null" : idCliente.ToString()));
        }

        [Fact]
        public void produtoELicencaSaoGravadosELidos()
        {
            limpa(null);
            var produtos = new BLL.ProdutoDistribuicao();
            var licencas = new BLL.ProdutoDistribuicao_Licenca();

            // Round trip through insert, read by id, rename and update, then confirmed with a raw
            // query.
            produtos.Incluir(new Model.ProdutoDistribuicao() { id = 1505, nome = "Integra", tipolicenca = 1, ativo = 1, dtinc = new DateTime(2025, 1, 1) });
            var produto = produtos.Select(1505);
            produto.nome = "Integra 2";
            produtos.Atualizar(produto);
            licencas.Incluir(new Model.ProdutoDistribuicao_Licenca() { id = 150501, idproddist = 1505, situacao = 1, token = "abc", dtinc = new DateTime(2025, 1, 1) });

            Assert.Equal(1L, Banco.valor("select count(*) from manutencao.produtodistribuicao where id = 1505 and nome = 'Integra 2' and tipolicenca = 1"));
            Assert.Equal("Integra 2", produtos.Select(x => x.ativo == 1 && x.id == 1505).Single().nome);
            // The licence has no filial, so it is found with a predicate that checks for null.
            Assert.Equal("abc", licencas.Select(x => x.idproddist == 1505 && x.filial == null).Single().token);
            Assert.Equal(1505, licencas.Select(150501).idproddist);
        }

        [Fact]
        public void semClienteOuProdutoALicencaERecusada()
        {
            limpa(null);
            // With no client id in the settings, the check aborts with "Cliente não encontrado".
            var semCliente = new BLL.TelnetoIntegra.TelnetoIntegra().StatusTokenLicenca(1505, null);
            limpa(1505);
            // With a client id set but no product 1505 row, it aborts with "Produto não
            // encontrado" instead.
            var semProduto = new BLL.TelnetoIntegra.TelnetoIntegra().StatusTokenLicenca(1505, null);

            Assert.True(semCliente.erro);
            Assert.False(semCliente.autorizado);
            Assert.Equal("Processo Abortado! Cliente não encontrado.", semCliente.mensagem);
            Assert.True(semProduto.erro);
            Assert.False(semProduto.autorizado);
            Assert.Equal("Processo Abortado! Produto não encontrado.", semProduto.mensagem);
        }

        [Fact]
        public void semLicencaDoClienteOuDaFilialALicencaNaoEstaDisponivel()
        {
            limpa(1505);
            // Product 1505 has only a licence for branch 2 of group 105 company 1, while the
            // branch inserted is code 1. Product 1506 has a branch-less licence.
            Banco.executa("insert into manutencao.produtodistribuicao (id, nome, tipolicenca, ativo, dtinc) values (1505, 'Integra', 1, 1, now()), (1506, 'Outro', 1, 1, now());"
                + "insert into public.filial (grupo, empresa, codigo, cnpj) values (105, 1, 1, '10500000000105');"
                + "insert into manutencao.produtodistribuicao_licenca (id, idproddist, grupo, empresa, filial, situacao, token, dtinc) values (150601, 1506, null, null, null, 1, 'x', now()), (150602, 1505, 105, 1, 2, 1, 'x', now())");
            var integra = new BLL.TelnetoIntegra.TelnetoIntegra();

            // The three calls cover no CNPJ, the CNPJ of branch 1 and an unknown CNPJ. All are
            // expected to report the licence as unavailable without an error.
            foreach (var ret in new[] { integra.StatusTokenLicenca(1505, null), integra.StatusTokenLicenca(1505, "10500000000105"), integra.StatusTokenLicenca(1505, "99999999000199") })
            {
                Assert.False(ret.erro);
                Assert.False(ret.autorizado);
                Assert.Equal("Licença não disponível.", ret.mensagem);
            }
        }

        [Fact]
        public void tokenVazioOuQueNaoSeDecifraERecusado()
        {
            limpa(1505);
            // A branch-less licence with an empty token and a licence for branch 1 whose token is
            // not base64.
            Banco.executa("insert into manutencao.produtodistribuicao (id, nome, tipolicenca, ativo, dtinc) values (1505, 'Integra', 1, 1, now());"
                + "insert into public.filial (grupo, empresa, codigo, cnpj) values (105, 1, 1, '10500000000105');"
                + "insert into manutencao.produtodistribuicao_licenca (id, idproddist, grupo, empresa, filial, situacao, token, dtinc) values (150501, 1505, null, null, null, 1, '', now()), (150502, 1505, 105, 1, 1, 1, 'não é base64', now())");
            var integra = new BLL.TelnetoIntegra.TelnetoIntegra();
            string mensagemBase64 = null;
            // The expected message is captured from the same framework call, so the assertion does
            // not depend on the runtime's language.
            try { Convert.FromBase64String("não+é+base64"); } catch (FormatException e) { mensagemBase64 = e.Message; }

            // Without a CNPJ the branch-less licence is used, and its empty token gives "Token não
            // definido".
            var vazio = integra.StatusTokenLicenca(1505, null);
            var naoBase64 = integra.StatusTokenLicenca(1505, "10500000000105");
            // The token is now valid base64, so the failure moves past decoding. The fact only
            // requires a non-empty message.
            Banco.executa("update manutencao.produtodistribuicao_licenca set token = 'QUJDREVGR0hJSktMTU5PUA==' where id = 150502");
            var naoDecifra = integra.StatusTokenLicenca(1505, "10500000000105");

            Assert.True(vazio.erro);
            Assert.Equal("Processo Abortado! Token não definido.", vazio.mensagem);
            Assert.True(naoBase64.erro);
            Assert.Equal(mensagemBase64, naoBase64.mensagem);
            Assert.True(naoDecifra.erro);
            Assert.False(string.IsNullOrEmpty(naoDecifra.mensagem));
            Assert.False(vazio.autorizado || naoBase64.autorizado || naoDecifra.autorizado);
        }
    }
}
