/*
 * Builds a driving-route polyline through an ordered list of points using the Google Maps
 * Directions API and returns it as JSON. montaRequest turns the first and last points into origin
 * and destination and the rest into "lat,lng" waypoint strings. calcularCercaRota then sends one
 * request, or, past 23 waypoints, a chain of requests whose windows share their end points. Before
 * every request, realizarRequest loads the API settings and must pass a second AboutValsalio call,
 * or the whole call aborts. Each response's polyline points go into one shared ArrayList, and
 * processaResult either serializes it or reports the last response's status.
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
using System.Collections;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace BLL.Mapas
{
    public class CercaEletronica
    {
        /// <summary>
        /// Needs at least two points, since montaRequest reads the first one and removes two
        /// elements. The caller's list loses its first and last entries.
        /// </summary>
        public RetornoCercaEletronica calcularCercaRota(List<PontoCercaEletronica> pontos)
        {
            ArrayList locationsRetorno;
            string pontoOrigem;
            string pontoFim;
            string[] waypoints;
            int totalWaypoints;
            string[] waypointsOrig;
            DirectionsResponse directions2 = null;
            
            // Waypoints per request: each window sends 22 as waypoints and uses the 23rd as its
            // destination.
            int MaxWindowPoints = 23;
            // What the request returns when realizarRequest could not build it.
            RetornoCercaEletronica semRequest = new RetornoCercaEletronica { erro = true, mensagemErro = "Processo Abortado! Ocorreu um erro ao carregar ou atualizar o consumo do Google APIGeocode." };

            montaRequest(pontos, out locationsRetorno, out pontoOrigem, out pontoFim, out waypoints, out totalWaypoints, out waypointsOrig);

            // Up to 23 intermediate points fit in one request, so origin, destination and all
            // waypoints go out together.
            if (waypoints.Count(s => s != null) <= MaxWindowPoints)
            {
                DirectionsRequest directionsRequest = realizarRequest(pontoOrigem, pontoFim, waypoints);

                if (directionsRequest == null)
                {
                    return semRequest;
                }

                directions2 = GoogleMaps.Directions.Query(directionsRequest);

                adicionarPontosRota(locationsRetorno, directions2);

                return processaResult(locationsRetorno, directions2);
            }
           
            // With more points the route is cut into windows. Example with 50 waypoints: window 1
            // goes origin→[0..21]→22, window 2 goes 22→[23..44]→45, and the tail goes
            // 45→[46..49]→final destination. The next pass then breaks because SkipedPoints (69)
            // exceeds 50.
            string pontoFinal = pontoFim;
            bool Loop = true;
            int SkipedPoints = 0;
            int windowSkip = 0;
            int windowQtd = 0;

            while (Loop)
            {
                // A full window is sent while more than 23 points remain past SkipedPoints.
                // windowSkip and SkipedPoints both advance by 23 in this branch, so they stay
                // equal.
                if (waypointsOrig.Skip(SkipedPoints).Count(s => s != null) > MaxWindowPoints && totalWaypoints > SkipedPoints)
                {
                    
                    // From the second window on, the origin is the previous window's destination,
                    // which keeps the collected polylines joined.
                    if (windowQtd != 0)
                    {
                        pontoOrigem = waypointsOrig[windowSkip - 1];
                    }

                    // Each window ends at its own last point, where the next one starts.
                    pontoFim = waypointsOrig[windowSkip + MaxWindowPoints - 1];
                    // Takes the 22 points just before that end point.
                    waypoints = waypointsOrig.Skip(windowSkip).Take(MaxWindowPoints - 1).ToArray();

                    windowSkip += MaxWindowPoints;

                    DirectionsRequest directionsRequest = realizarRequest(pontoOrigem, pontoFim, waypoints);

                    if (directionsRequest == null)
                    {
                        return semRequest;
                    }

                    directions2 = GoogleMaps.Directions.Query(directionsRequest);

                    // A failed window stops the chain at once and reports that response's status.
                    // Points already collected are not returned, since processaResult serializes
                    // only on "OK".
                    if (!directions2.StatusStr.Equals("OK"))
                    {
                        return processaResult(locationsRetorno, directions2);
                    }

                    adicionarPontosRota(locationsRetorno, directions2);

                    SkipedPoints += MaxWindowPoints;

                    windowQtd++;

                    continue;
                }               

                // Reached after the tail request, once SkipedPoints has passed totalWaypoints.
                if (waypoints.Count(s => s != null) == 0 || totalWaypoints <= SkipedPoints)
                {
                    Loop = false;
                    break;
                }

                if (windowQtd != 0)
                {
                    pontoOrigem = waypointsOrig[windowSkip - 1];
                }

                // The tail takes every remaining point, at most 23 because the window branch
                // handles anything larger, and ends at the original destination saved in
                // pontoFinal.
                waypoints = waypointsOrig.Skip(SkipedPoints).Take(totalWaypoints - SkipedPoints).ToArray();
                pontoFim = pontoFinal;

                // The tail's status is not checked here; the final processaResult reports it.
                DirectionsRequest directionsRequest2 = realizarRequest(pontoOrigem, pontoFim, waypoints);

                if (directionsRequest2 == null)
                {
                    return semRequest;
                }

                directions2 = GoogleMaps.Directions.Query(directionsRequest2);

                adicionarPontosRota(locationsRetorno, directions2);
                
                SkipedPoints += MaxWindowPoints;

                windowQtd++;
            }

            // directions2 holds the last response, so its status alone decides between JSON points
            // and an error.
            return processaResult(locationsRetorno, directions2);
        }

        /// <summary>
        /// Logs and returns null when the settings cannot be loaded or the second AboutValsalio
        /// call fails; the caller then returns semRequest. idgoogleapigeocode.Value throws if the
        /// settings carry no id, and nothing in this class catches that.
        /// </summary>
        private DirectionsRequest realizarRequest(string pontoOrigem, string pontoFim, string[] waypoints)
        {
            string chaveApiGoogle = null;

            AboutValsalio aboutJet = new AboutValsalio();

            GoogleAPIGeocodeRetornar googleAPIGeocode = aboutJet.GoogleAPIGeocodeRetornar(1, 0, 0);
                                
            if (googleAPIGeocode == null)
            {
                Logger.Logger.error("realizarRequest", "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.");

                return null;
            }

            if (googleAPIGeocode.erro)
            {
                Logger.Logger.error("realizarRequest", googleAPIGeocode.mensagem);

                return null;
            }

            chaveApiGoogle = googleAPIGeocode.chaveapigoogle;
            var urlGoogle = googleAPIGeocode.urlgoogleapidirections;

            string hostNameRequest = null;

            // The host name is best effort: any exception leaves it null, and null is passed on as
            // is.
            try
            {
                hostNameRequest = Dns.GetHostName()?.ToString();
            }
            catch
            {

            }

            // Runs once per request, so a windowed route makes one such call per window.
            Model.FuncaoSchema.Saida.GoogleAPIGeocodeProcessar googleAPIGeocodeProcessar = aboutJet.GoogleAPIGeocodeProcessar(1, 0, 0, googleAPIGeocode.idgoogleapigeocode.Value, "IxlaNorWS", "realizarRequest", null, hostNameRequest);

            if (googleAPIGeocodeProcessar == null)
            {
                Logger.Logger.error("realizarRequest", "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.");

                return null;
            }

            if (googleAPIGeocodeProcessar.erro)
            {
                Logger.Logger.error("realizarRequest", googleAPIGeocodeProcessar.mensagem);

                return null;
            }

            DirectionsRequest rota = new DirectionsRequest
            {
                ApiKey = chaveApiGoogle,
                Waypoints = waypoints,
                TravelMode = TravelMode.Driving,            
                Origin = pontoOrigem,
                Destination = pontoFim
            };
            
            return rota;
        }

        /// <summary>
        /// Only the status string decides the outcome. "OK" yields the serialized points. Anything
        /// else yields erro with the status followed directly by the API's message, e.g.
        /// "REQUEST_DENIED" plus its text with no separator.
        /// </summary>
        private RetornoCercaEletronica processaResult(ArrayList locationsRetorno, DirectionsResponse directions2)
        {
            RetornoCercaEletronica retorno = new RetornoCercaEletronica();
            
            if (directions2.StatusStr.Equals("OK"))
            {

                JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                // JavaScriptSerializer throws when its output exceeds MaxJsonLength, and a long
                // route's point list can pass the default limit.
                oSerializer.MaxJsonLength = Int32.MaxValue;
                retorno.erro = false;
                string jSons = oSerializer.Serialize(locationsRetorno);

                retorno.pontos = jSons;
            }
            else
            {
                retorno.erro = true;
                retorno.mensagemErro = directions2.StatusStr;

                if (directions2.ErrorMessage != null)
                {                    
                    retorno.mensagemErro += directions2.ErrorMessage;                 
                }
            }

            return retorno;
        }

        /// <summary>
        /// Reads only the first route and appends the decoded points of every step of every leg in
        /// order, so consecutive windows concatenate into one path. An empty Routes adds nothing.
        /// </summary>
        private void adicionarPontosRota(ArrayList locationsRetorno, DirectionsResponse directions)
        {
            if (directions.Routes.Count() > 0)
            {
                var legs = directions.Routes[0].Legs;
                foreach (var leg in legs)
                {
                    var steps = leg.Steps;
                    foreach (var step in steps)
                    {
                        var points = step.PolyLine.Points;
                        foreach (var point in points)
                        {

                            locationsRetorno.Add(new GoogleMapsApi.Entities.Common.Location(point.Latitude, point.Longitude));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Coordinates are written with ToString and any comma is replaced by a dot, so a culture
        /// that prints -23,5 still yields "-23.5,-46.6". With two points the waypoint array is
        /// empty; with fewer, indexing or RemoveAt throws.
        /// </summary>
        private static void montaRequest(List<PontoCercaEletronica> pontosRota, out ArrayList locationsRetorno, out string pontoOrigem, out string pontoFim, out string[] waypoints, out int totalWaypoints, out string[] waypointsOrig)
        {
            locationsRetorno = new ArrayList();
            pontoOrigem = pontosRota[0].latitude.ToString().Replace(",", ".") + "," + pontosRota[0].longitude.ToString().Replace(",", ".");
            pontoFim = pontosRota[pontosRota.Count - 1].latitude.ToString().Replace(",", ".") + "," + pontosRota[pontosRota.Count - 1].longitude.ToString().Replace(",", ".");

            // Removes origin and destination from the caller's own list, so only intermediate
            // points become waypoints.
            pontosRota.RemoveAt(pontosRota.Count - 1);
            pontosRota.RemoveAt(0);

            waypoints = new string[pontosRota.Count];
            waypointsOrig = new string[pontosRota.Count];

            var cnt = 0;
            foreach (var item in pontosRota)
            {
                waypoints[cnt] = item.latitude.ToString().Replace(",", ".") + "," + item.longitude.ToString().Replace(",", ".");
                cnt++;
            }

            totalWaypoints = waypoints.Count(s => s != null);
            // waypointsOrig and waypoints now refer to one array. calcularCercaRota later replaces
            // waypoints with copies and keeps reading windows from waypointsOrig.
            waypointsOrig = waypoints;
        }
    }
}
