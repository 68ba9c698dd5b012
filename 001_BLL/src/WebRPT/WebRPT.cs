using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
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
        /// Under Mono, reading the web services configuration starts System.Web's HttpRuntime, which
        /// puts the web configuration system in place of the application's: the application's
        /// connection strings and settings would no longer be seen. HttpRuntime is started here
        /// and the application's configuration system put back (a no-op elsewhere).
        /// </summary>
        static WebRPT()
        {
            MethodInfo trocaConfiguracao = typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo configuracaoAtual = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (trocaConfiguracao != null && configuracaoAtual != null)
            {
                object configuracaoAplicacao = configuracaoAtual.GetValue(null);
                RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
                if (configuracaoAplicacao != null && configuracaoAtual.GetValue(null) != configuracaoAplicacao)
                {
                    trocaConfiguracao.Invoke(null, new object[] { configuracaoAplicacao });
                }
            }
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
