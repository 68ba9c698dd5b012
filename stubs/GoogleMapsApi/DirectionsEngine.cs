// Stand-in for the directions engine of the GoogleMapsApi library, written for this project. Query
// sends the request as a GET to {address}/json, where the address is the appSettings key
// GoogleMapsApi.UrlDirections of the configuration file (the library's own address when the key
// is absent), and reads the JSON reply of the directions service.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using GoogleMapsApi.Entities.Common;
using GoogleMapsApi.Entities.Directions.Request;
using GoogleMapsApi.Entities.Directions.Response;
using Newtonsoft.Json.Linq;

namespace GoogleMapsApi
{
    /// <summary>
    /// Builds the directions URL from the request's origin, destination, non-empty waypoints,
    /// lowercased travel mode and optional key, fetches it synchronously, and maps the JSON reply
    /// into response objects through the private helpers.
    /// </summary>
    public class DirectionsEngine
    {
        public const string ChaveUrl = "GoogleMapsApi.UrlDirections";
        private const string UrlPadrao = "https://maps.googleapis.com/maps/api/directions";

        public DirectionsResponse Query(DirectionsRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The configuration file is read at each query, so a change of the key is seen at once.
            var mapa = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            KeyValueConfigurationElement chave = ConfigurationManager.OpenMappedExeConfiguration(mapa, ConfigurationUserLevel.None).AppSettings.Settings[ChaveUrl];
            string endereco = chave == null || string.IsNullOrEmpty(chave.Value) ? UrlPadrao : chave.Value;

            var url = new StringBuilder(endereco.TrimEnd('/') + "/json");
            url.Append("?origin=").Append(Uri.EscapeDataString(request.Origin ?? ""));
            url.Append("&destination=").Append(Uri.EscapeDataString(request.Destination ?? ""));
            string[] pontos = (request.Waypoints ?? new string[0]).Where(p => !string.IsNullOrEmpty(p)).ToArray();
            if (pontos.Length > 0)
            {
                string waypoints = (request.OptimizeWaypoints ? "optimize:true|" : "") + string.Join("|", pontos);
                url.Append("&waypoints=").Append(Uri.EscapeDataString(waypoints));
            }
            url.Append("&mode=").Append(request.TravelMode.ToString().ToLower());
            if (!string.IsNullOrEmpty(request.ApiKey))
            {
                url.Append("&key=").Append(Uri.EscapeDataString(request.ApiKey));
            }

            string json;
            using (var resposta = WebRequest.Create(url.ToString()).GetResponse())
            using (var leitor = new StreamReader(resposta.GetResponseStream(), Encoding.UTF8))
            {
                json = leitor.ReadToEnd();
            }

            return leResposta(JObject.Parse(json));
        }

        /// <summary>
        /// Only status, error message, leg end locations and step polylines are read here, whereas
        /// the library also fills other reply fields, such as distances and durations.
        /// </summary>
        private static DirectionsResponse leResposta(JObject json)
        {
            return new DirectionsResponse
            {
                StatusStr = (string)json["status"],
                ErrorMessage = (string)json["error_message"],
                Routes = lista(json["routes"]).Select(r => new Route
                {
                    Legs = lista(r["legs"]).Select(l => new Leg
                    {
                        EndLocation = local(l["end_location"]),
                        Steps = lista(l["steps"]).Select(s => new Step
                        {
                            PolyLine = new OverviewPolyline(s["polyline"] == null ? null : (string)s["polyline"]["points"])
                        }).ToList()
                    }).ToList()
                }).ToList()
            };
        }

        private static IEnumerable<JToken> lista(JToken token)
        {
            return token == null ? Enumerable.Empty<JToken>() : token.Children();
        }

        private static Location local(JToken token)
        {
            return token == null ? null : new Location((double)token["lat"], (double)token["lng"]);
        }
    }
}
