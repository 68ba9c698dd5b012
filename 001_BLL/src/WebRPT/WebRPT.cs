using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace BLL.WebRPT
{
    /// <summary>
    /// SOAP client of the WebRPT service (WebRPT.asmx), which renders stored reports remotely; Url
    /// and Timeout are set by the caller.
    /// </summary>
    [WebServiceBinding(Name = "WebRPTSoap", Namespace = "http://tempuri.org/")]
    public class WebRPT : SoapHttpClientProtocol
    {
        /// <summary>
        /// Keeps the application's configuration in place when the web services configuration is
        /// first read (see Util.Configuracao).
        /// </summary>
        static WebRPT()
        {
            Util.Configuracao.preservaConfiguracaoAplicacao();
        }

        /// <summary>
        /// Renders the requested reports; situacaoProcessamento 0 in the answer means success.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GerarPDF", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetSolicImp GerarPDF(SolicImp solicImp)
        {
            object[] resultado = Invoke("GerarPDF", new object[] { solicImp });
            return (RetSolicImp)resultado[0];
        }
    }
}
