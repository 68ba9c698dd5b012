/*
 * Wrapper object whose data property holds a dataConsulta.
 */
namespace BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class BodyEnvio
    {
        public dataConsulta data { get; set; }
    }
}
