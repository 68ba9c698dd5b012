/*
 * Holds the date string sent per day, formatted yyyyMMdd.
 */
namespace BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class dataConsulta
    {
        public string data { get; set; }
    }
}
