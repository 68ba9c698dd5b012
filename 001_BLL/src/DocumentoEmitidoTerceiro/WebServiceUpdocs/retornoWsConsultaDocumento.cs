/*
 * Reply shape of the document query: a success flag and a message.
 */
namespace BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class retornoWsConsultaDocumento
    {
        public bool success { get; set; }
        public string message { get; set; }
    }
}
