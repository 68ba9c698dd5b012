using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace BLL.NFSe
{
    /// <summary>
    /// SOAP client of the NFS-e web service (NFSe.asmx); Url is set by the caller.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "NFSeSoap", Namespace = "http://tempuri.org/")]
    public class NFSe : SoapHttpClientProtocol
    {
        /// <summary>
        /// Keeps the application's configuration in place when the web services configuration is
        /// first read (see Util.Configuracao).
        /// </summary>
        static NFSe()
        {
            Util.Configuracao.preservaConfiguracaoAplicacao();
        }

        /// <summary>
        /// The DANFS-e (PDF) of the NFS-e with these keys.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GerarDANFSe", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
        public byte[] GerarDANFSe(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, int numeroSequencia)
        {
            object[] resultado = Invoke("GerarDANFSe", new object[] { grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia });
            return (byte[])resultado[0];
        }

        /// <summary>
        /// The XML sent to the municipality for the NFS-e with these keys.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/PegarXmlEnvioPrefeitura", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string PegarXmlEnvioPrefeitura(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, int numeroSequencia)
        {
            object[] resultado = Invoke("PegarXmlEnvioPrefeitura", new object[] { grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia });
            return (string)resultado[0];
        }
    }
}
