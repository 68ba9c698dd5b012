// Replacement for the NFS-e web service (NFSe.asmx, SOAP 1.1), written for this project. It
// answers GerarDANFSe with a DANFS-e PDF and PegarXmlEnvioPrefeitura with the XML of the RPS sent
// to the municipality, both made from the document keys in the request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Servidores
{
    public class NFSe : ServidorHttp
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace tempuri = "http://tempuri.org/";
        private static readonly string[] chaves = { "grupo", "empresa", "filial", "unidade", "diferenciadorNumero", "serie", "numeroSequencia" };

        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            response.ContentType = "text/xml; charset=utf-8";
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.EndsWith("/NFSe.asmx", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 404;
                return "";
            }

            // An ASMX service picks the method by the SOAPAction header and answers bad input with
            // a SOAP fault. Here the method is the first element of the body, and a missing or
            // non-integer key throws, which ServidorHttp answers with status 500 and the bare
            // message.
            XElement chamada = XDocument.Parse(corpo).Root.Element(soap + "Body").Elements().First();
            int[] valores = chaves.Select(c => int.Parse(chamada.Element(tempuri + c).Value)).ToArray();
            string resultado;
            if (chamada.Name == tempuri + "GerarDANFSe")
            {
                resultado = Convert.ToBase64String(danfse(valores));
            }
            else if (chamada.Name == tempuri + "PegarXmlEnvioPrefeitura")
            {
                resultado = xmlEnvio(valores).ToString(SaveOptions.DisableFormatting);
            }
            else
            {
                response.StatusCode = 500;
                return new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                    new XElement(soap + "Body", new XElement(soap + "Fault",
                        new XElement("faultcode", "soap:Client"),
                        new XElement("faultstring", "Método desconhecido: " + chamada.Name.LocalName)))).ToString();
            }

            string metodo = chamada.Name.LocalName;
            return new XDeclaration("1.0", "utf-8", null) + new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body",
                    new XElement(tempuri + (metodo + "Response"),
                        new XElement(tempuri + (metodo + "Result"), resultado)))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// One-page PDF naming the NFS-e by its keys.
        /// </summary>
        private static byte[] danfse(int[] v)
        {
            using (MemoryStream saida = new MemoryStream())
            {
                Document documento = new Document();
                PdfWriter.GetInstance(documento, saida);
                documento.Open();
                documento.Add(new Paragraph("DANFS-e"));
                documento.Add(new Paragraph(string.Format("Grupo {0} Empresa {1} Filial {2} Unidade {3}", v[0], v[1], v[2], v[3])));
                documento.Add(new Paragraph(string.Format("NFS-e {0} Serie {1} Diferenciador {2}", v[6], v[5], v[4])));
                documento.Close();
                return saida.ToArray();
            }
        }

        /// <summary>
        /// The RPS of the NFS-e as sent to the municipality.
        /// </summary>
        private static XElement xmlEnvio(int[] v)
        {
            return new XElement("EnviarLoteRpsEnvio",
                new XElement("LoteRps",
                    new XElement("Prestador",
                        new XElement("Grupo", v[0]), new XElement("Empresa", v[1]), new XElement("Filial", v[2]), new XElement("Unidade", v[3])),
                    new XElement("Rps",
                        new XElement("IdentificacaoRps",
                            new XElement("Numero", v[6]), new XElement("Serie", v[5]), new XElement("Diferenciador", v[4])))));
        }
    }
}
