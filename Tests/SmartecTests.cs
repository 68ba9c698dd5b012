/*
 * Runs the traffic fine import against an in-process fake server that holds a fixed set of fines
 * keyed by RENAVAM. It then checks which fines land in ixlanor.infracaotransito_registro for
 * grupos 707 and 708. The static constructor loads the fines once for the whole class, and frota
 * resets the vehicles, the integration registrations 701 and 702 and the URL of 701 before each
 * test. The cases cover the day window, a reimport that updates instead of duplicating, per-item
 * errors joined into one return, a wrong token and a missing URL or token.
 */
using System;
using BLL.IntegracaoVeiculo.Smartec;
using Model.IntegracaoVeiculo.SmarTec;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class SmartecTests
    {
        /// <summary>
        /// The fake server is built with this token, and a request with any other token gets "Token
        /// inválido.", as the wrong-token assertion expects.
        /// </summary>
        private const string Token = "token-j2";
        /// <summary>
        /// Static, so both tests share one server and its Url, which frota stores for registration
        /// 701.
        /// </summary>
        private static readonly Servidores.Smartec servidor = new Servidores.Smartec(Token);
        /// <summary>
        /// Fine dates are set relative to today, so the day-window results do not depend on the day
        /// the tests run.
        /// </summary>
        private static readonly DateTime hoje = DateTime.Today;

        static SmartecTests()
        {
            // RENAVAM ...01 has fines 5 days old (at 14:30), 10 days old and 60 days old; a 30-day
            // window keeps only AIT7001 and AIT7002.
            servidor.adicionaInfracao(infracao("70000000001", "JTA7A01", "AIT7001", hoje.AddDays(-5).AddHours(14).AddMinutes(30)));
            servidor.adicionaInfracao(infracao("70000000001", "JTA7A01", "AIT7002", hoje.AddDays(-10)));
            servidor.adicionaInfracao(infracao("70000000001", "JTA7A01", "AIT7003", hoje.AddDays(-60)));
            // RENAVAM ...03 belongs to the third-party vehicle. ...04 reports plate JTA7A09, which
            // is never inserted, and ...05 has only a fine 400 days old.
            servidor.adicionaInfracao(infracao("70000000003", "JTA7A03", "AIT7030", hoje.AddDays(-1)));
            servidor.adicionaInfracao(infracao("70000000004", "JTA7A09", "AIT7040", hoje.AddDays(-2)));
            servidor.adicionaInfracao(infracao("70000000005", "JTA7A05", "AIT7050", hoje.AddDays(-400)));
            // The empty hora makes AIT7060 produce an error, while AIT7061 of the same vehicle is
            // still imported.
            Servidores.Smartec.Infracao semHora = infracao("70000000006", "JTA7A06", "AIT7060", hoje.AddDays(-3));
            semHora.hora = "";
            servidor.adicionaInfracao(semHora);
            servidor.adicionaInfracao(infracao("70000000006", "JTA7A06", "AIT7061", hoje.AddDays(-4)));
        }

        private static Servidores.Smartec.Infracao infracao(string renavam, string placa, string ait, DateTime data)
        {
            // vencimento is data plus 30 days, so AIT7001, dated 5 days ago, falls due 25 days
            // from today, as the import test checks.
            return new Servidores.Smartec.Infracao
            {
                renavam = renavam, placa = placa, ait = ait, data = data, vencimento = data.AddDays(30), codigo = 7455,
                descricao = "Transitar em velocidade superior à máxima permitida", valorAPagar = 195.23m, valorComDesconto = 156.18m,
                descontoPerdido = 39.05m, local = "Rod. SP-348 km 50", municipio = "Jundiaí", guia = "G" + ait, codigoOrgao = "271070", boleto = "8169000001952"
            };
        }

        /// <summary>
        /// Own fleet (tipofrota 1) of the given RENAVAM endings (JTA7A0n, 7000000000n), a
        /// third-party vehicle with fines, and the registration 701 pointed at the server.
        /// </summary>
        private static void frota(params int[] proprios)
        {
            // The LIKE pattern matches every JTA7A0 plate with one more character. Registration
            // 702 gets no URL row, which is what the missing-URL case needs.
            Banco.executa("delete from public.veiculo where placa like 'JTA7A0_'; delete from ixlanor.infracaotransito_registro where grupo in (707, 708);"
                + "insert into public.veiculo (placa, filial, tipoveiculo, tipofrota, ativoinativo, codigorenavam) values ('JTA7A03', 1, 1, 2, 1, '70000000003');"
                + "delete from integracao.url where id in (701, 702); delete from integracao.cadastrointegracao where id in (701, 702);"
                + "insert into integracao.cadastrointegracao (id, ativoinativo) values (701, 1), (702, 1);"
                + "insert into integracao.url (id, idcadastrointegracao, url) values (701, 701, '" + servidor.Url + "')");
            foreach (int n in proprios)
            {
                // For n = 2 this gives plate JTA7A02 and RENAVAM 70000000002, which the server
                // does not hold.
                Banco.executa("insert into public.veiculo (placa, filial, tipoveiculo, tipofrota, ativoinativo, codigorenavam) values ('JTA7A0" + n + "', 1, 1, 1, 1, '7000000000" + n + "')");
            }
        }

        [Fact]
        public void importaAsInfracoesDaFrotaPropriaUmaVezCada()
        {
            frota(1);

            // Grupo 707, empresa 1 and registration 701. The last argument of 30 leaves out the
            // 60-day-old AIT7003, which a null value lets in in the other test.
            retIntegracaoVeiculo retorno = new Smartec().ImportarInfracao(707, 1, 701, Token, 30);

            // No message may mention any RENAVAM; the third-party vehicle ...03 is not queried as
            // part of the own fleet.
            Assert.DoesNotContain("7000000000", retorno.mensagem ?? "");
            Assert.Equal("AIT7001,AIT7002", Banco.valor("select string_agg(ait, ',' order by ait) from ixlanor.infracaotransito_registro where grupo = 707 and empresa = 1"));
            // Checks the mapping of one fine: date with its 14:30 time, codigo into codigoexterno,
            // the three amounts, órgão, município, and a null dtalt on first insert.
            Assert.Equal(1L, Banco.valor("select count(*) from ixlanor.infracaotransito_registro where ait = 'AIT7001' and placa = 'JTA7A01' and renavam = '70000000001' and codigoexterno = 7455"
                + " and datainfracao = '" + hoje.AddDays(-5).ToString("yyyy-MM-dd") + " 14:30' and vencimentoinfracao = '" + hoje.AddDays(25).ToString("yyyy-MM-dd") + "'"
                + " and valorpagar = 195.23 and valorcomdesconto = 156.18 and valordesconto = 39.05 and codorgao = '271070' and municipio = 'Jundiaí' and dtalt is null"));

            // Importing the same fines again sets dtalt on both existing rows instead of adding
            // new ones.
            new Smartec().ImportarInfracao(707, 1, 701, Token, 30);
            Assert.Equal(2L, Banco.valor("select count(*) from ixlanor.infracaotransito_registro where grupo = 707 and dtalt is not null"));
            Banco.executa("delete from public.veiculo where placa like 'JTA7A0_'");
        }

        [Fact]
        public void errosDeCadaVeiculoSeJuntamNoRetorno()
        {
            frota(1, 2, 4, 5, 6);

            // Null as the last argument brings in the 60-day-old AIT7003, but not the 400-day-old
            // AIT7050.
            retIntegracaoVeiculo retorno = new Smartec().ImportarInfracao(708, 1, 701, Token, null);

            Assert.True(retorno.erro);
            // Each error is prefixed with the RENAVAM or AIT it belongs to, and all of them are
            // joined in one message while valid fines are still saved.
            Assert.Contains("RENAVAM 70000000002: Renavam 70000000002 não localizado.", retorno.mensagem);
            Assert.Contains("Infração AIT7040: veículo de placa JTA7A09 não cadastrado.", retorno.mensagem);
            Assert.DoesNotContain("70000000005", retorno.mensagem);
            Assert.Contains("Infração AIT7060: ", retorno.mensagem);
            Assert.Equal("AIT7001,AIT7002,AIT7003,AIT7061", Banco.valor("select string_agg(ait, ',' order by ait) from ixlanor.infracaotransito_registro where grupo = 708"));

            // frota deleted the 707 rows, so the zero count shows that nothing was written with
            // the wrong token.
            retIntegracaoVeiculo tokenErrado = new Smartec().ImportarInfracao(707, 1, 701, "outro", 30);
            Assert.Contains("RENAVAM 70000000001: Token inválido.", tokenErrado.mensagem);
            Assert.Equal(0L, Banco.valor("select count(*) from ixlanor.infracaotransito_registro where grupo = 707"));

            retIntegracaoVeiculo semUrl = new Smartec().ImportarInfracao(707, 1, 702, Token, 30);
            Assert.True(semUrl.erro);
            Assert.Equal("Não foi localizada a URL para o cadastro de integração com ID 702.", semUrl.mensagem);
            // The missing-token message names registration 701, the one whose URL was found.
            Assert.Equal("Não foi localizado o token para o cadastro de integração com ID 701.", new Smartec().ImportarInfracao(707, 1, 701, null, 30).mensagem);
            Banco.executa("delete from public.veiculo where placa like 'JTA7A0_'");
        }
    }
}
