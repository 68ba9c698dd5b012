// Replacement for the Google Directions web service (GET {Url}/json?origin=&destination=
// &waypoints=&key=), written for this project. Points are "lat,lng". The route runs from the
// origin through the waypoints (in nearest-neighbour order after "optimize:true|") to the
// destination; each leg has its great-circle distance, a duration at a fixed speed and one step
// whose polyline (encoded polyline format) runs straight from start to end. Bad input is answered
// with status and error_message as the service does; a key given to limitaChave is answered with
// OVER_QUERY_LIMIT that many times.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class GoogleDirections : ServidorHttp
    {
        /// <summary>
        /// Fixed speed of every leg: 60 km/h in metres per second.
        /// </summary>
        public const double Velocidade = 60000.0 / 3600.0;

        private const double RaioTerra = 6371000.0;
        private const int MaximoWaypoints = 25;
        private readonly ConcurrentDictionary<string, int> recusas = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// The next vezes requests with this key get OVER_QUERY_LIMIT.
        /// </summary>
        public void limitaChave(string chave, int vezes)
        {
            recusas[chave] = vezes;
        }

        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            if (!request.Url.AbsolutePath.TrimEnd('/').EndsWith("/json"))
            {
                response.StatusCode = 404;
                return erro("NOT_FOUND", "Unknown path " + request.Url.AbsolutePath);
            }

            var q = request.QueryString;
            string chave = q["key"];
            if (string.IsNullOrEmpty(chave))
            {
                return erro("REQUEST_DENIED", "You must use an API key to authenticate each request.");
            }

            int restantes;
            if (recusas.TryGetValue(chave, out restantes) && restantes > 0)
            {
                recusas[chave] = restantes - 1;
                return erro("OVER_QUERY_LIMIT", "You have exceeded your rate-limit for this API.");
            }

            if (string.IsNullOrEmpty(q["origin"]) || string.IsNullOrEmpty(q["destination"]))
            {
                return erro("INVALID_REQUEST", "Invalid request. Missing the '" + (string.IsNullOrEmpty(q["origin"]) ? "origin" : "destination") + "' parameter.");
            }

            bool otimizar = false;
            var waypoints = new List<string>();
            // The Google service takes optimize:true only as the first waypoint, but this loop
            // accepts it at any position in the list.
            foreach (string w in (q["waypoints"] ?? "").Split('|').Where(w => w != ""))
            {
                if (w == "optimize:true")
                {
                    otimizar = true;
                }
                else
                {
                    waypoints.Add(w);
                }
            }

            if (waypoints.Count > MaximoWaypoints)
            {
                return erro("MAX_WAYPOINTS_EXCEEDED", "Too many waypoints in the request (" + waypoints.Count + "). The maximum allowed is " + MaximoWaypoints + ".");
            }

            double[] origem = ponto(q["origin"]);
            double[] destino = ponto(q["destination"]);
            List<double[]> paradas = waypoints.Select(ponto).ToList();
            // Only "lat,lng" texts are points here. An address, a place id or a via: prefix, which
            // the Google service resolves, gives NOT_FOUND.
            string invalido = new[] { q["origin"], q["destination"] }.Concat(waypoints).FirstOrDefault(p => ponto(p) == null);
            if (invalido != null)
            {
                return erro("NOT_FOUND", "The point '" + invalido + "' could not be found.");
            }

            List<int> ordem = otimizar ? vizinhoMaisProximo(origem, paradas) : Enumerable.Range(0, paradas.Count).ToList();
            var pontos = new List<double[]> { origem };
            pontos.AddRange(ordem.Select(i => paradas[i]));
            pontos.Add(destino);

            var legs = new JArray();
            for (int i = 1; i < pontos.Count; i++)
            {
                double[] a = pontos[i - 1], b = pontos[i];
                int metros = (int)Math.Round(distancia(a, b));
                int segundos = (int)Math.Round(metros / Velocidade);
                // The texts differ from Google's. Distance is always in km with one decimal (1234
                // m gives "1.2 km"), and duration is whole minutes rounded down with no hours and
                // no singular (90 s gives "1 mins", 7200 s gives "120 mins").
                legs.Add(new JObject
                {
                    ["distance"] = valor(metros, (metros / 1000.0).ToString("0.0", CultureInfo.InvariantCulture) + " km"),
                    ["duration"] = valor(segundos, (segundos / 60) + " mins"),
                    ["start_location"] = local(a),
                    ["end_location"] = local(b),
                    ["steps"] = new JArray(new JObject
                    {
                        ["distance"] = valor(metros, (metros / 1000.0).ToString("0.0", CultureInfo.InvariantCulture) + " km"),
                        ["duration"] = valor(segundos, (segundos / 60) + " mins"),
                        ["start_location"] = local(a),
                        ["end_location"] = local(b),
                        ["polyline"] = new JObject { ["points"] = codifica(new[] { a, b }) },
                        ["travel_mode"] = "DRIVING"
                    })
                });
            }

            var rota = new JObject
            {
                ["legs"] = legs,
                ["overview_polyline"] = new JObject { ["points"] = codifica(pontos) },
                ["waypoint_order"] = new JArray(ordem),
                ["summary"] = ""
            };
            return new JObject { ["routes"] = new JArray(rota), ["status"] = "OK" }.ToString(Formatting.None);
        }

        private static string erro(string status, string mensagem)
        {
            return new JObject { ["routes"] = new JArray(), ["status"] = status, ["error_message"] = mensagem }.ToString(Formatting.None);
        }

        /// <summary>
        /// "lat,lng" in degrees, or null when it is no valid point.
        /// </summary>
        private static double[] ponto(string texto)
        {
            string[] partes = texto.Split(',');
            double lat, lng;
            if (partes.Length != 2
                || !double.TryParse(partes[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                || !double.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng)
                || Math.Abs(lat) > 90 || Math.Abs(lng) > 180)
            {
                return null;
            }
            return new[] { lat, lng };
        }

        /// <summary>
        /// Order of the waypoints: from the origin, always the nearest waypoint not yet visited.
        /// </summary>
        private static List<int> vizinhoMaisProximo(double[] origem, List<double[]> paradas)
        {
            var ordem = new List<int>();
            var restantes = Enumerable.Range(0, paradas.Count).ToList();
            double[] atual = origem;
            while (restantes.Count > 0)
            {
                int proximo = restantes.OrderBy(i => distancia(atual, paradas[i])).First();
                ordem.Add(proximo);
                restantes.Remove(proximo);
                atual = paradas[proximo];
            }
            return ordem;
        }

        /// <summary>
        /// Great-circle distance in metres (haversine).
        /// </summary>
        private static double distancia(double[] a, double[] b)
        {
            double dLat = rad(b[0] - a[0]), dLng = rad(b[1] - a[1]);
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(rad(a[0])) * Math.Cos(rad(b[0])) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * RaioTerra * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        private static double rad(double graus)
        {
            return graus * Math.PI / 180;
        }

        private static JObject valor(int valor, string texto)
        {
            return new JObject { ["text"] = texto, ["value"] = valor };
        }

        private static JObject local(double[] p)
        {
            return new JObject { ["lat"] = p[0], ["lng"] = p[1] };
        }

        /// <summary>
        /// Encoded polyline format: deltas of the coordinates times 1e5, in 5-bit chunks.
        /// </summary>
        private static string codifica(IEnumerable<double[]> pontos)
        {
            var s = new StringBuilder();
            long latAnterior = 0, lngAnterior = 0;
            foreach (double[] p in pontos)
            {
                long lat = (long)Math.Round(p[0] * 1e5), lng = (long)Math.Round(p[1] * 1e5);
                codifica(s, lat - latAnterior);
                codifica(s, lng - lngAnterior);
                latAnterior = lat;
                lngAnterior = lng;
            }
            return s.ToString();
        }

        private static void codifica(StringBuilder s, long valor)
        {
            long v = valor < 0 ? ~(valor << 1) : valor << 1;
            while (v >= 0x20)
            {
                s.Append((char)((0x20 | (v & 0x1f)) + 63));
                v >>= 5;
            }
            s.Append((char)(v + 63));
        }
    }
}
