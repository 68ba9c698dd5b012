/*
 * Serves three batch map operations, each over a list of requests. calculoDistanciaPontos walks
 * points in order and asks DirectionsProxy for each hop. cercaEletronica hands each request to a
 * new CercaEletronica. roteirizacaoTrajeto has the Directions API optimize the visiting order of
 * each request's deliveries and numbers the result. ordenaPontoRota maps each returned leg back to
 * an input delivery through buscaIndexPonto, which matches coordinates truncated to two decimals.
 */
using GoogleMapsApi;
using GoogleMapsApi.Entities.Common;
using GoogleMapsApi.Entities.Directions.Request;
using GoogleMapsApi.Entities.Directions.Response;
using Logger;
using Model.FuncaoSchema.Saida;
using Model.Mapas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Mapas
{
    public class Mapas
    {       
        /// <summary>
        /// Each item's distance and time are measured from the item before it. For A, B, C the
        /// result is A with zeros, B with A→B and C with B→C. ordem is always 0 here, and the first
        /// row never gets erro. An empty list yields an empty list.
        /// </summary>
        public List<RetornoCalculaDistanciaPontos> calculoDistanciaPontos(List<SolicitacaoCalculoDistancia> solicitacaoCalculoDistancia)
        {
            List<RetornoCalculaDistanciaPontos> retorno = new List<RetornoCalculaDistanciaPontos>();

            int cnt = 0;

            SolicitacaoCalculoDistancia last = new SolicitacaoCalculoDistancia();

            foreach (var item in solicitacaoCalculoDistancia)
            {
                RetornoCalculaDistanciaPontos dist = new RetornoCalculaDistanciaPontos();

                if (cnt != 0)
                {
                    // Makes one Directions web request per pair. A failed hop gives zero values
                    // and an erro text but does not stop the loop.
                    MapaDistanciaTempo distance = DirectionsProxy.getDistance(last.latitude, item.latitude, last.longitude, item.longitude);

                    dist.grupo = item.grupo;
                    dist.empresa = item.empresa;
                    dist.distancia = distance.distancia;
                    dist.ordem = 0;
                    dist.sequencia = item.sequencia;
                    dist.tempo = distance.tempo;
                    dist.trajeto = item.trajeto;
                    dist.erro = distance.erro;

                    retorno.Add(dist);
                }
                else
                {
                    dist.grupo = item.grupo;
                    dist.empresa = item.empresa;
                    dist.distancia = 0;
                    dist.ordem = 0;
                    dist.sequencia = item.sequencia;
                    dist.tempo = 0;
                    dist.trajeto = item.trajeto;

                    retorno.Add(dist);
                }

                last = item;

                cnt++;
            }

            return retorno;
        }
        
        //calculoDistanciaPontos END
        public List<RetornoCercaEletronica> cercaEletronica(List<SolicitacaoCercaEletronica> solicitacaoCercaEletronica)
        {
            // Results keep the order of the requests. Each request's pontosCerca list loses its
            // first and last points in the process, and exceptions are not caught here.
            List<RetornoCercaEletronica> retorno = new List<RetornoCercaEletronica>(); 

            foreach (var item in solicitacaoCercaEletronica)
            {
                CercaEletronica cercaEletronica = new CercaEletronica();

                retorno.Add(cercaEletronica.calcularCercaRota(item.pontosCerca));
            }

            return retorno;
        }

        /// <summary>
        /// Any null from ordenaPontoRota, or any exception, makes the whole call return null and
        /// discards rows already collected. ordem restarts at 1 for each request, e.g. two requests
        /// yielding 3 and 2 rows give 1, 2, 3, 1, 2 in one flat list.
        /// </summary>
        public List<PontoRoteirizacaoTrajeto> roteirizacaoTrajeto(List<SolicitacaoRoteirizacaoTrajeto> solicitacaoRoteirizacaoTrajeto)
        {
            List<PontoRoteirizacaoTrajeto> retorno = new List<PontoRoteirizacaoTrajeto>();

            try
            {

                foreach (var item in solicitacaoRoteirizacaoTrajeto)
                {
                    List<PontoRoteirizacaoTrajeto> pontoOrdenado = ordenaPontoRota(item);

                    if (pontoOrdenado == null)
                    {
                        return null;
                    }

                    int cont = 1;

                    foreach (var ponto in pontoOrdenado)
                    {
                        ponto.ordem = cont;
                        retorno.Add(ponto);
                        cont++;
                    }
                }
            }
            catch (Exception e)
            {
                string message = e.Message == null ? "" : e.Message.ToString();
                string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string stackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                return null;
            }

            return retorno;
        }

        /// <summary>
        /// Works on the request's entregas list directly, so removing the destination below changes
        /// the request itself. The clone is taken first and keeps every delivery for matching. An
        /// empty entregas list makes the first index throw, which roteirizacaoTrajeto turns into
        /// null.
        /// </summary>
        private List<PontoRoteirizacaoTrajeto> ordenaPontoRota(SolicitacaoRoteirizacaoTrajeto pontosTrajetoEntrada)
        {
            List<PontoRoteirizacaoTrajeto> pontosTrajetoOrdenado = new List<PontoRoteirizacaoTrajeto>();         
            
            List<PontoRoteirizacaoTrajeto> pontosTrajetoClone = new List<PontoRoteirizacaoTrajeto>(pontosTrajetoEntrada.entregas);            

            List<PontoRoteirizacaoTrajeto> pontosTrajeto = pontosTrajetoEntrada.entregas;

            String pontoOrigem;
            String pontoFim;


            // When the first delivery's origem is marked destino, the route is a round trip: it
            // starts and ends at that origem, and every delivery becomes a waypoint.
            if (pontosTrajeto[0].origem.destino)
            {
                pontoFim = pontosTrajeto[0].origem.latitude.ToString().Replace(",", ".") + "," + pontosTrajeto[0].origem.longitude.ToString().Replace(",", ".");
                pontoOrigem = pontoFim;
            }
            else
            {
                // Otherwise the route starts at that origem and ends at the last delivery, which
                // is taken out of the waypoints.
                pontoOrigem = pontosTrajeto[0].origem.latitude.ToString().Replace(",", ".") + "," + pontosTrajeto[0].origem.longitude.ToString().Replace(",", ".");
                pontoFim = pontosTrajeto[pontosTrajeto.Count - 1].latitude.ToString().Replace(",", ".") + "," + pontosTrajeto[pontosTrajeto.Count - 1].longitude.ToString().Replace(",", ".");

                pontosTrajeto.RemoveAt(pontosTrajeto.Count - 1);            
            }

            string chaveApiGoogle = null;


            AboutValsalio aboutJet = new AboutValsalio();
            GoogleAPIGeocodeRetornar googleAPIGeocode = aboutJet.GoogleAPIGeocodeRetornar(1, 0, 0);

            if (googleAPIGeocode == null)
            {
                Logger.Logger.error("ordenaPontoRota", "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.");

                return null;
            }

            if (googleAPIGeocode.erro)
            {
                Logger.Logger.error("ordenaPontoRota", googleAPIGeocode.mensagem);

                return null;
            }

            chaveApiGoogle = googleAPIGeocode.chaveapigoogle;
            var urlGoogle = googleAPIGeocode.urlgoogleapidirections;

            string hostNameRequest = null;

            try
            {
                hostNameRequest = System.Net.Dns.GetHostName()?.ToString();
            }
            catch
            {

            }

            // Uses the same two-step AboutValsalio check as the other Directions callers; either
            // failure ends in null after logging.
            Model.FuncaoSchema.Saida.GoogleAPIGeocodeProcessar googleAPIGeocodeProcessar = aboutJet.GoogleAPIGeocodeProcessar(1, 0, 0, googleAPIGeocode.idgoogleapigeocode.Value, "IxlaNorWS", "ordenaPontoRota", null, hostNameRequest);

            if (googleAPIGeocodeProcessar == null)
            {
                Logger.Logger.error("ordenaPontoRota", "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.");

                return null;
            }

            if (googleAPIGeocodeProcessar.erro)
            {
                Logger.Logger.error("ordenaPontoRota", googleAPIGeocodeProcessar.mensagem);

                return null;
            }            

            List<string> waypoints = new List<String>();
            

            int cnt = 0;
            foreach (PontoRoteirizacaoTrajeto item in pontosTrajeto)
            {
                waypoints.Add(item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", "."));
                cnt++;
            }

            try
            {
                // OptimizeWaypoints lets Google reorder the waypoints, and the legs of the
                // returned route follow that new order, which is what gives the delivery order.
                DirectionsRequest directionsRequest = new DirectionsRequest
                {
                ApiKey = chaveApiGoogle,
                    Waypoints = waypoints.ToArray(),
                    OptimizeWaypoints = true,
                    TravelMode = TravelMode.Driving,
                    Origin = pontoOrigem,
                    Destination = pontoFim
                };

                DirectionsResponse directions = GoogleMaps.Directions.Query(directionsRequest);

                if (directions.Routes.Count() > 0)
                {
                    var legs = directions.Routes[0].Legs;
                   
                    // A route has one more leg than it has waypoints, and each leg's end point is
                    // matched back to a delivery. The final leg ends at the destination: either
                    // the last delivery, or the round trip's origem, which becomes a new point
                    // unless some delivery matches it after truncation.
                    foreach (var leg in legs)
                    {                       
                        pontosTrajetoOrdenado.Add(buscaIndexPonto(leg.EndLocation.Latitude, leg.EndLocation.Longitude, pontosTrajetoClone));
                    }
                }
                else
                {
                    Logger.Logger.error("ordenaPontoRota", directions.StatusStr + " " + directions.ErrorMessage);

                    return null;
                }
            }
            catch (Exception e)
            {
                string message = e.Message == null ? "" : e.Message.ToString();
                string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string stackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();


                string erroSalvar = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", message, innerException, stackTrace);

                Logger.Logger.error("ordenaPontoRota", erroSalvar);

                return null;
            }

            return pontosTrajetoOrdenado;
        }

        /// <summary>
        /// Compares coordinates truncated to two decimals, since a leg's end point from the service
        /// need not equal the submitted coordinate exactly. For example, -23.5678 and -23.5612 both
        /// become -23.56 and match. The first match is removed so a later leg cannot return the
        /// same delivery. With no match, a new point carrying only the leg's coordinates is
        /// returned.
        /// </summary>
        private PontoRoteirizacaoTrajeto buscaIndexPonto(double latitude, double longitude, List<PontoRoteirizacaoTrajeto> pontos)
        {
            int cnt = 0;
            foreach (var item in pontos)
            {               
                if (truncate(item.latitude, 2).Equals(truncate(latitude, 2)))
                {
                    if (truncate(item.longitude, 2).Equals(truncate(longitude, 2)))
                    {
                        // The enumerator is never advanced after this removal because the method
                        // returns at once.
                        pontos.RemoveAt(cnt);
                        return item;
                    }
                }

                cnt++;
            }                   

            return new PontoRoteirizacaoTrajeto { latitude = latitude, longitude = longitude };
        }

        /// <summary>
        /// Cuts toward zero: 12.3456 becomes 12.34 and -23.567 becomes -23.56.
        /// </summary>
        private double truncate(double value, int digits)
        {
            double mult = Math.Pow(10.0, digits);
            return Math.Truncate(mult * value) / mult;
        }

    }
}
