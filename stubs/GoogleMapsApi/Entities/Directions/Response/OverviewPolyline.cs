// Stand-in for GoogleMapsApi.Entities.Directions.Response.OverviewPolyline of the GoogleMapsApi
// library, written for this project: Points decodes the encoded polyline (5 decimal places).
using System.Collections.Generic;
using GoogleMapsApi.Entities.Common;

namespace GoogleMapsApi.Entities.Directions.Response
{
    public class OverviewPolyline
    {
        private readonly string codificado;

        public OverviewPolyline(string codificado)
        {
            this.codificado = codificado ?? "";
        }

        public IEnumerable<Location> Points
        {
            get
            {
                var pontos = new List<Location>();
                int i = 0, lat = 0, lng = 0;
                while (i < codificado.Length)
                {
                    lat += valor(ref i);
                    lng += valor(ref i);
                    pontos.Add(new Location(lat / 1e5, lng / 1e5));
                }
                return pontos;
            }
        }

        private int valor(ref int i)
        {
            int resultado = 0, deslocamento = 0, b;
            do
            {
                b = codificado[i++] - 63;
                resultado |= (b & 0x1f) << deslocamento;
                deslocamento += 5;
            } while (b >= 0x20);
            return (resultado & 1) != 0 ? ~(resultado >> 1) : resultado >> 1;
        }
    }
}
