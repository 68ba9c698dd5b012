/*
 * Result of one web service call: an error flag with its message, plus the JSON sent and the JSON
 * received.
 */
namespace BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class retornoWsUpdocs
    {
        /// <summary>
        /// True on an HTTP failure or an exception; consultaDocumento also sets it when the reply's
        /// success is false.
        /// </summary>
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string JsonEnvio { get; set; }
        public string jsonRetorno { get; set; }
    }
}
