/*
 * Tests the maps layer against a local directions server held in the static field servidor. Google
 * API keys live in manutencao.googleapigeocode, and each request is counted in
 * manutencao.googleapigeocode_consumo. The static constructor writes the server's address into the
 * test configuration before any test runs. Each test then uses chave to leave one active key aimed
 * at that server, calls Mapas, DirectionsProxy or CercaEletronica, and checks both the result and
 * the count returned by usos. Those counts make retries, daily limits and the splitting of long
 * routes into several requests visible.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using BLL.Mapas;
using Model.Mapas;
using Newtonsoft.Json.Linq;
using Servidores;
using Xunit;

namespace Tests
{
    [Collection("banco")]
    public class MapasTests
    {
        /// <summary>
        /// The server is static, so one instance and one Url serve the constructor and every test.
        /// </summary>
        private static readonly GoogleDirections servidor = new GoogleDirections();

        static MapasTests()
        {
            // The GoogleMapsApi stand-in reads the directions address from this appSettings key.
            var mapa = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            Configuration configuracao = ConfigurationManager.OpenMappedExeConfiguration(mapa, ConfigurationUserLevel.None);
            // Removing first leaves the key holding only the current server's Url, whatever an
            // earlier run saved.
            configuracao.AppSettings.Settings.Remove("GoogleMapsApi.UrlDirections");
            configuracao.AppSettings.Settings.Add("GoogleMapsApi.UrlDirections", servidor.Url);
            configuracao.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Leaves only this key active, pointed at the directions server; returns its id.
        /// </summary>
        private static int chave(string chave, int? limiteDiario)
        {
            // Every key is deactivated, so the one inserted next is the only candidate the code
            // under test can pick.
            Banco.executa("update manutencao.googleapigeocode set ativoinativo = 0");
            // A null limit writes SQL null; the tests that pass null expect no daily stop. The id
            // returned by the insert is what usos filters on.
            return Convert.ToInt32(Banco.valor("insert into manutencao.googleapigeocode (chaveapigoogle, urlgoogleapidirections, limitediario) values ('" + chave + "', '" + servidor.Url + "', " + (limiteDiario?.ToString() ?? "null") + ") returning id"));
        }

        /// <summary>
        /// Latitudes of the returned route, without the repeat where one leg ends and the next starts.
        /// </summary>
        private static List<double> latitudes(RetornoCercaEletronica retorno)
        {
            var lista = new List<double>();
            // Rounding to 5 decimals makes values parsed from JSON compare equal to the rounded
            // inputs.
            foreach (double latitude in JArray.Parse(retorno.pontos).Select(p => Math.Round((double)p["Latitude"], 5)))
            {
                // Only consecutive repeats are dropped: for example -23, -23.01, -23.01, -23.02
                // becomes -23, -23.01, -23.02. That is where one leg's end equals the next leg's
                // start.
                if (lista.Count == 0 || lista[lista.Count - 1] != latitude)
                {
                    lista.Add(latitude);
                }
            }
            return lista;
        }

        private static long usos(int idChave, string metodo)
        {
            // Only rows from origin 'IxlaNorWS' and user 1 with the given method are counted.
            return (long)Banco.valor("select count(*) from manutencao.googleapigeocode_consumo where idgoogleapigeocode = " + idChave + " and metodo = '" + metodo + "' and origem = 'IxlaNorWS' and usuario = 1");
        }

        [Fact]
        public void calculaDistanciaETempoEntreOsPontos()
        {
            int id = chave("chave-distancia", null);
            var pontos = new List<SolicitacaoCalculoDistancia>
            {
                new SolicitacaoCalculoDistancia { grupo = 709, empresa = 1, trajeto = 3, sequencia = 1, latitude = -23.0, longitude = -46.0 },
                new SolicitacaoCalculoDistancia { grupo = 709, empresa = 1, trajeto = 3, sequencia = 2, latitude = -22.0, longitude = -46.0 }
            };

            List<RetornoCalculaDistanciaPontos> retorno = new Mapas().calculoDistanciaPontos(pontos);

            Assert.Equal(new[] { 1, 2 }, retorno.Select(r => r.sequencia));
            // The first point of a trajectory has no previous point, so its distance is zero.
            Assert.Equal(0, retorno[0].distancia);
            // One degree of a meridian: 111195 m, at 60 km/h 6672 s.
            Assert.Equal(111.195, retorno[1].distancia, 3);
            Assert.Equal(6672, retorno[1].tempo);
            Assert.Null(retorno[1].erro);
            // The whole pair costs a single getDistance request.
            Assert.Equal(1L, usos(id, "getDistance"));
        }

        [Fact]
        public void distanciaRepeteAConsultaAcimaDaCotaEParaNoErroDoConsumo()
        {
            int id = chave("chave-cota", null);
            // With the server limiting this key to 2, the call still returns the distance and 3
            // uses are recorded. So the refused requests are retried, and each one is counted.
            servidor.limitaChave("chave-cota", 2);
            MapaDistanciaTempo repetida = DirectionsProxy.getDistance(-23.0, -22.0, -46.0, -46.0);
            Assert.Equal(111.195, repetida.distancia, 3);
            Assert.Equal(3L, usos(id, "getDistance"));

            // The daily limit of the key stops the retries with the message of the database.
            id = chave("chave-limite", 2);
            // The server would refuse more often than the database limit of 2 allows, so retrying
            // ends after 2 uses with distance 0.
            servidor.limitaChave("chave-limite", 5);
            MapaDistanciaTempo limitada = DirectionsProxy.getDistance(-23.0, -22.0, -46.0, -46.0);
            Assert.Equal(0, limitada.distancia);
            Assert.Equal("Limite diário de 2 consultas da chave da API do Google " + id + " atingido.", limitada.erro);
            Assert.Equal(2L, usos(id, "getDistance"));

            // Without an active key nothing is asked.
            Banco.executa("update manutencao.googleapigeocode set ativoinativo = 0");
            Assert.Equal("Nenhuma chave da API do Google ativa e dentro do limite diário.", DirectionsProxy.getDistance(-23.0, -22.0, -46.0, -46.0).erro);
        }

        [Fact]
        public void distanciaSemRotaOuSemRedeDevolveOErro()
        {
            chave("chave-sem-rota", null);
            // Origin and destination are the same point, and the server's error text is passed
            // through as erro.
            MapaDistanciaTempo semRota = DirectionsProxy.getDistance(-23.0, -23.0, -46.0, -46.0);
            Assert.Equal(0, semRota.distancia);
            Assert.Equal("Google cannot find road route", semRota.erro);

            int id = chave("chave-sem-rede", null);
            // The key now points at an address nothing listens on; the message comes from the
            // network layer, so only its presence is checked.
            Banco.executa("update manutencao.googleapigeocode set urlgoogleapidirections = 'http://127.0.0.1:1' where id = " + id);
            MapaDistanciaTempo semRede = DirectionsProxy.getDistance(-23.0, -22.0, -46.0, -46.0);
            Assert.Equal(0, semRede.distancia);
            Assert.NotNull(semRede.erro);
        }

        [Fact]
        public void roteirizacaoOrdenaAsEntregasPelaRotaOtimizada()
        {
            int id = chave("chave-rota", null);
            var origem = new OrigemRoteirizacaoTrajeto { latitude = -23.5, longitude = -46.6, destino = false };
            var entregas = new List<PontoRoteirizacaoTrajeto>
            {
                new PontoRoteirizacaoTrajeto { latitude = -23.8, longitude = -46.6, origem = origem },
                new PontoRoteirizacaoTrajeto { latitude = -23.6, longitude = -46.6, origem = origem },
                new PontoRoteirizacaoTrajeto { latitude = -23.9, longitude = -46.6, origem = origem }
            };

            // Along one meridian from -23.5, the nearest delivery is -23.6, then -23.8, then
            // -23.9, so indices 1, 0, 2.
            var esperadas = new[] { entregas[1], entregas[0], entregas[2] };

            List<PontoRoteirizacaoTrajeto> retorno = new Mapas().roteirizacaoTrajeto(new List<SolicitacaoRoteirizacaoTrajeto> { new SolicitacaoRoteirizacaoTrajeto { entregas = entregas } });

            // The deliveries themselves come back, the last one too.
            Assert.Equal(esperadas, retorno);
            // ordem is filled from 1 in the optimized order, and the three deliveries take a
            // single ordenaPontoRota request.
            Assert.Equal(new[] { 1, 2, 3 }, retorno.Select(p => p.ordem));
            Assert.Equal(1L, usos(id, "ordenaPontoRota"));

            // An origin that is also the destination: every delivery is routed from it, then back to it.
            var volta = new OrigemRoteirizacaoTrajeto { latitude = -23.5, longitude = -46.6, destino = true };
            var circuito = new List<PontoRoteirizacaoTrajeto>
            {
                new PontoRoteirizacaoTrajeto { latitude = -23.8, longitude = -46.6, origem = volta },
                new PontoRoteirizacaoTrajeto { latitude = -23.6, longitude = -46.6, origem = volta },
                new PontoRoteirizacaoTrajeto { latitude = -23.9, longitude = -46.6, origem = volta }
            };
            esperadas = new[] { circuito[1], circuito[0], circuito[2] };

            retorno = new Mapas().roteirizacaoTrajeto(new List<SolicitacaoRoteirizacaoTrajeto> { new SolicitacaoRoteirizacaoTrajeto { entregas = circuito } });

            Assert.Equal(esperadas, retorno.Take(3));
            // With destino true a fourth point follows the deliveries, and it carries the origin's
            // coordinates.
            Assert.Equal(new[] { -23.5, -46.6 }, new[] { retorno[3].latitude, retorno[3].longitude });

            // A point the service cannot find fails the whole ordering.
            var invalidas = new List<PontoRoteirizacaoTrajeto> { new PontoRoteirizacaoTrajeto { latitude = 95.0, longitude = -46.6, origem = origem }, new PontoRoteirizacaoTrajeto { latitude = -23.9, longitude = -46.6, origem = origem } };
            // Latitude 95 is outside the valid range, and the whole request returns null instead
            // of a partial order.
            Assert.Null(new Mapas().roteirizacaoTrajeto(new List<SolicitacaoRoteirizacaoTrajeto> { new SolicitacaoRoteirizacaoTrajeto { entregas = invalidas } }));
        }

        [Fact]
        public void cercaEletronicaDevolveOsPontosDaRota()
        {
            int id = chave("chave-cerca", null);
            var pontos = new List<PontoCercaEletronica>
            {
                new PontoCercaEletronica { latitude = -23.0, longitude = -46.0 },
                new PontoCercaEletronica { latitude = -23.1, longitude = -46.0 },
                new PontoCercaEletronica { latitude = -23.1, longitude = -46.1 },
                new PontoCercaEletronica { latitude = -23.2, longitude = -46.1 }
            };

            // A single request gives a single result.
            RetornoCercaEletronica retorno = new Mapas().cercaEletronica(new List<SolicitacaoCercaEletronica> { new SolicitacaoCercaEletronica { pontosCerca = pontos } }).Single();

            Assert.False(retorno.erro);
            var rota = JArray.Parse(retorno.pontos).Select(p => (double)p["Latitude"] + "," + (double)p["Longitude"]);
            // Each of the three legs yields its start and end, so the inner corners appear twice:
            // 3 legs give 6 points from 4 inputs.
            Assert.Equal(new[] { "-23,-46", "-23.1,-46", "-23.1,-46", "-23.1,-46.1", "-23.1,-46.1", "-23.2,-46.1" }, rota);
            Assert.Equal(1L, usos(id, "realizarRequest"));
        }

        [Fact]
        public void cercaEletronicaEmJanelasEComPontoInvalido()
        {
            int id = chave("chave-janelas", null);
            // Points are 0.01 degrees apart along one meridian, and the expected list is the same
            // latitudes rounded as latitudes does it.
            List<PontoCercaEletronica> pontos = Enumerable.Range(0, 28).Select(i => new PontoCercaEletronica { latitude = -23.0 - i / 100.0, longitude = -46.0 }).ToList();
            var esperados = pontos.Select(p => Math.Round(p.latitude, 5)).ToList();

            RetornoCercaEletronica janelas = new CercaEletronica().calcularCercaRota(pontos);

            Assert.False(janelas.erro);
            // After joined legs are deduplicated, the route must match the inputs exactly, so the
            // two requests neither lose nor repeat a point.
            Assert.Equal(esperados, latitudes(janelas));
            Assert.Equal(2L, usos(id, "realizarRequest"));

            var invalidos = new List<PontoCercaEletronica> { new PontoCercaEletronica { latitude = -23.0, longitude = -46.0 }, new PontoCercaEletronica { latitude = 95.0, longitude = -46.0 }, new PontoCercaEletronica { latitude = -23.2, longitude = -46.0 } };
            RetornoCercaEletronica erro = new CercaEletronica().calcularCercaRota(invalidos);
            Assert.True(erro.erro);
            // The service's status and text are joined with no separator.
            Assert.Equal("NOT_FOUNDThe point '95,-46' could not be found.", erro.mensagemErro);

            // A point not found in a window before the last one fails the route too.
            invalidos = Enumerable.Range(0, 28).Select(i => new PontoCercaEletronica { latitude = i == 5 ? 95.0 : -23.0 - i / 100.0, longitude = -46.0 }).ToList();
            erro = new CercaEletronica().calcularCercaRota(invalidos);
            Assert.True(erro.erro);
            Assert.Equal("NOT_FOUNDThe point '95,-46' could not be found.", erro.mensagemErro);
        }

        [Fact]
        public void cercaEletronicaComMuitosPontosOuSemChave()
        {
            int id = chave("chave-muitos", null);
            // 48 and 50 sit on either side of the point where a third request becomes needed.
            foreach (int quantidade in new[] { 48, 50 })
            {
                List<PontoCercaEletronica> pontos = Enumerable.Range(0, quantidade).Select(i => new PontoCercaEletronica { latitude = -23.0 - i / 100.0, longitude = -46.0 }).ToList();
                var esperados = pontos.Select(p => Math.Round(p.latitude, 5)).ToList();

                RetornoCercaEletronica retorno = new CercaEletronica().calcularCercaRota(pontos);

                Assert.False(retorno.erro);
                Assert.Equal(esperados, latitudes(retorno));
            }
            // 48 points: windows of 23 and 23 waypoints; 50 points: 23, 23 and 2.
            Assert.Equal(5L, usos(id, "realizarRequest"));

            // With no active key, the route fails before any request, with the message about
            // loading or updating usage.
            Banco.executa("update manutencao.googleapigeocode set ativoinativo = 0");
            RetornoCercaEletronica semChave = new CercaEletronica().calcularCercaRota(new List<PontoCercaEletronica> { new PontoCercaEletronica { latitude = -23.0, longitude = -46.0 }, new PontoCercaEletronica { latitude = -23.1, longitude = -46.0 } });
            Assert.True(semChave.erro);
            Assert.Equal("Processo Abortado! Ocorreu um erro ao carregar ou atualizar o consumo do Google APIGeocode.", semChave.mensagemErro);
        }
    }
}
