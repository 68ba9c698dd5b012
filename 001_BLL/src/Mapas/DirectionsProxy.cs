/*
 * Asks the Google Directions web service for the driving distance and time between two
 * coordinates, using a hand-built URL and JavaScriptSerializer. Settings come from AboutValsalio,
 * and while a key is set each attempt must also pass a second AboutValsalio call. Settings errors
 * and any failure inside the request loop come back as zero distance and time with an erro text.
 * Retries happen only after an OVER_QUERY_LIMIT response.
 */
using Logger;
using Model.FuncaoSchema.Saida;
using Model.Mapas;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace BLL.Mapas
{
    public static class DirectionsProxy
    {
        /// <summary>
        /// Converts degrees to radians, e.g. 180 gives π and 90 gives π/2.
        /// </summary>
        public static double ToRadian(this double number)
        {
            return (number * Math.PI) / 180;
        }

        /// <summary>
        /// The argument order puts latitudes first, then longitudes: start lat, end lat, start lng,
        /// end lng. distancia is in kilometres, and tempo is the first leg's duration value in
        /// seconds as the API gives it.
        /// </summary>
        public static MapaDistanciaTempo getDistance(double startLatitude, double endLatitude, double startLongitude, double endLongitude)
        {
            MapaDistanciaTempo mapaDistanciaTempo = new MapaDistanciaTempo();

            RootObject routes = null;

            string myKey = null;

            // Only a default; it is overwritten by the configured URL before any request is built.
            string googleApiUrlEndPoint = "https://maps.googleapis.com/maps/api/directions";
                        
            AboutValsalio aboutJet = new AboutValsalio();

            GoogleAPIGeocodeRetornar googleAPIGeocode = aboutJet.GoogleAPIGeocodeRetornar(1, 0, 0);            

            if (googleAPIGeocode == null)
            {
                string erroMessage = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";

                Logger.Logger.error("getDistance", erroMessage);

                mapaDistanciaTempo.distancia = 0;
                mapaDistanciaTempo.tempo = 0;
                mapaDistanciaTempo.erro = erroMessage;

                return mapaDistanciaTempo;
            }

            if (googleAPIGeocode.erro)
            {
                Logger.Logger.error("getDistance", googleAPIGeocode.mensagem);

                mapaDistanciaTempo.distancia = 0;
                mapaDistanciaTempo.tempo = 0;
                mapaDistanciaTempo.erro = googleAPIGeocode.mensagem;

                return mapaDistanciaTempo;
            }

            myKey = googleAPIGeocode.chaveapigoogle;
            googleApiUrlEndPoint = googleAPIGeocode.urlgoogleapidirections;

            string hostNameRequest = null;

            try
            {
                    hostNameRequest = Dns.GetHostName()?.ToString();
            }
            catch
            {

            }

            // Counts failed attempts. With OVER_QUERY_LIMIT it allows five retries, so at most six
            // requests go out.
            int counter = 0;

            while (true)
            {

                try
                {



                    // With an empty key this call is skipped and the request goes out with an
                    // empty key parameter. Otherwise it runs on every attempt, retries included.
                    if (!string.IsNullOrEmpty(myKey))
                    {
                        GoogleAPIGeocodeProcessar googleAPIGeocodeProcessar = aboutJet.GoogleAPIGeocodeProcessar(1, 0, 0, googleAPIGeocode.idgoogleapigeocode.Value, "IxlaNorWS", "getDistance", null, hostNameRequest);

                        if (googleAPIGeocodeProcessar == null)
                        {
                            string erroMessage = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";

                            Logger.Logger.error("getDistance", erroMessage);

                            mapaDistanciaTempo.distancia = 0;
                            mapaDistanciaTempo.tempo = 0;
                            mapaDistanciaTempo.erro = erroMessage;

                            return mapaDistanciaTempo;
                        }

                        if (googleAPIGeocodeProcessar.erro)
                        {
                            Logger.Logger.error("getDistance", googleAPIGeocodeProcessar.mensagem);

                            mapaDistanciaTempo.distancia = 0;
                            mapaDistanciaTempo.tempo = 0;
                            mapaDistanciaTempo.erro = googleAPIGeocodeProcessar.mensagem;

                            return mapaDistanciaTempo;
                        }
                    }

                    string url = googleApiUrlEndPoint;

                    // Decimal commas from the current culture are turned into dots, so the query
                    // reads like origin=-23.5,-46.6.
                    url += "/json?origin=" + startLatitude.ToString().Replace(",", ".") + "," + startLongitude.ToString().Replace(",", ".") + "&destination=" + endLatitude.ToString().Replace(",", ".") + "," + endLongitude.ToString().Replace(",", ".") + "&sensor=false&key=" + myKey;

                    var req = WebRequest.Create(url);
                    using (var resp = req.GetResponse())
                    {
                        using (var stream = new StreamReader(resp.GetResponseStream()))
                        {
                            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                            var inp = stream.ReadToEnd();
                            routes = json.Deserialize<RootObject>(inp);
                        }
                    }

                    if (routes != null && routes.routes.Count > 0)
                    {
                        // Only the first route's first leg is read. Its distance value is divided
                        // by 1000, e.g. 12345 gives 12.345.
                        double distance = routes.routes[0].legs[0].distance.value / 1000.00;
                        int duration = routes.routes[0].legs[0].duration.value;

                        // A zero distance is treated as having no road route and goes through the
                        // catch like any other failure.
                        if (distance == 0)
                        {
                            throw new Exception("Google cannot find road route");
                        }
                        else
                        {
                            mapaDistanciaTempo.distancia = distance;
                            mapaDistanciaTempo.tempo = duration;

                            return mapaDistanciaTempo;
                        }
                    }
                    else
                    {
                        throw new Exception("Unable to get location from google");
                    }
                }
                catch (Exception e)
                {
                    counter++;                    

                    // routes is not reset between attempts, so it holds the last parsed response.
                    // A failure before any parse, such as a network error on the first try, leaves
                    // it null and ends the loop.
                    if (routes != null && routes.status == "OVER_QUERY_LIMIT" && counter <= 5)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    
                    mapaDistanciaTempo.distancia = 0;
                    mapaDistanciaTempo.tempo = 0;
                    // Uses the API's error_message when a parsed response has one; otherwise it
                    // falls back to the exception text.
                    mapaDistanciaTempo.erro = routes?.error_message ?? e.Message;

                    return mapaDistanciaTempo;

                }
            }
        }
    }
}
