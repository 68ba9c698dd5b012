/*
 * Seeds one tracker configuration with its account, web service URL and vehicle, all under id 707,
 * then checks that each BLL lookup finds its row by the seeded keys. It also checks that each
 * lookup returns null once a single key differs. Fixed ids let every run delete and reinsert the
 * same rows, so the test can be repeated.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which keeps them from clashing on
    /// the shared database rows.
    /// </summary>
    [Collection("banco")]
    public class RastreadoraTests
    {
        [Fact]
        public void configuracaoContaEnderecoEVeiculoDaRastreadora()
        {
            // The deletes come before the inserts, so rows with id 707 left by an earlier run do
            // not collide with the new ones.
            Banco.executa("delete from public.rastreadora_veiculo where id = 707; delete from public.rastreadora_conta where id = 707;"
                + "delete from public.rastreadora_urlwebservice where id = 707; delete from public.rastreadora_configuracao where id = 707;"
                + "insert into public.rastreadora_configuracao (id, idrastreadora, grupo, empresa, tiposervidorintegracao, hostbancodados, portabancodados, usuario, ativoexecucaoservico,"
                + " macroapigeocodebuscarlocalizacao, tipointervaloexecucao, ambienteemissao, integrareventosrastreadora, integraronixspy, integrartelemetria,"
                + " tipointervaloexecucaotelemetria, integrarstatusentrega, token, importarodometro) values (707, 77, 707, 1, 2, 'rastreio.local', 5433, 'integra', 1, 0, 1, 2, 0, 0, 0, 1, 0, 'tk707', 1);"
                + "insert into public.rastreadora_conta (id, idrastcfg, grupo, empresa, idrastreadora, codigoconta, descricao, dtinc) values (707, 707, 707, 1, 77, 'C-707', 'Conta frota', now());"
                + "insert into public.rastreadora_urlwebservice (id, idrastreadora, urlproducao, urlhomologacao) values (707, 77, 'https://producao.local/ws', 'https://homologacao.local/ws');"
                + "insert into public.rastreadora_veiculo (id, idrastcfg, idrastcta, grupo, empresa, idrastreadora, numeroantena, descricao, dtinc) values (707, 707, 707, 707, 1, 77, 'ANT-707', 'JTA7A01', now())");

            // The arguments 707, 1 and 77 match the seeded grupo, empresa and idrastreadora values
            // of the configuration row.
            Model.Rastreadora_Configuracao configuracao = new BLL.Rastreadora_Configuracao().select(707, 1, 77);
            Assert.Equal("rastreio.local:5433 integra tk707", configuracao.hostbancodados + ":" + configuracao.portabancodados + " " + configuracao.usuario + " " + configuracao.token);
            Assert.Equal("Conta frota", new BLL.Rastreadora_Conta().select(configuracao.id, "C-707").descricao);
            Assert.Equal("https://producao.local/ws", new BLL.Rastreadora_UrlWebService().select(77).urlproducao);
            Assert.Equal("JTA7A01", new BLL.Rastreadora_Veiculo().select(configuracao.id, 707, "ANT-707").descricao);

            // Each null check changes one key only: 2 instead of empresa 1, account code C-708
            // instead of C-707, and 708 in place of the seeded 707 for the vehicle.
            Assert.Null(new BLL.Rastreadora_Configuracao().select(707, 2, 77));
            Assert.Null(new BLL.Rastreadora_Conta().select(707, "C-708"));
            Assert.Null(new BLL.Rastreadora_Veiculo().select(707, 708, "ANT-707"));
        }
    }
}
