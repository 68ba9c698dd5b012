namespace BLL
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    /// <summary>
    /// Stores the XML of electronic documents and marks them cancelled by access key.
    /// </summary>
    public class XmlDocumentoEletronico
    {
        /// <summary>
        /// Stores the XML (its sequencia is numbered per filial). With lerChaveAcesso and no
        /// ChaveAcesso given, the key is read from the XML: the 44 digits that end the Id attribute
        /// of the document (infNFe Id="NFe...", infCte Id="CTe..."). Invalid XML throws.
        /// </summary>
        public Model.XmlDocumentoEletronico importaXmlDocumentoEletronico(Model.XmlDocumentoEletronico xmlDocumentoEletronico, bool lerChaveAcesso)
        {
            if (lerChaveAcesso && string.IsNullOrEmpty(xmlDocumentoEletronico.ChaveAcesso))
            {
                xmlDocumentoEletronico.ChaveAcesso = XDocument.Parse(xmlDocumentoEletronico.conteudoXml).Descendants()
                    .Select(e => Regex.Match((string)e.Attribute("Id") ?? "", @"(\d{44})$"))
                    .Where(m => m.Success).Select(m => m.Groups[1].Value).FirstOrDefault();
            }
            using (var repositorio = new DAL.Repositorio.XmlDocumentoEletronico())
            {
                return repositorio.inserir(xmlDocumentoEletronico);
            }
        }

        /// <summary>
        /// True when an XML with this access key is stored.
        /// </summary>
        public bool verificaExisteXml(string chaveAcesso)
        {
            using (var repositorio = new DAL.Repositorio.XmlDocumentoEletronico())
            {
                return repositorio.getWhere(x => x.ChaveAcesso == chaveAcesso).Any();
            }
        }

        /// <summary>
        /// Records the cancellation on the XML of this access key; throws when none is stored.
        /// </summary>
        public void cancelaXml(string chaveAcesso, DateTime dataCancelamento, long? numeroProtocoloCancelamento, string motivoCancelamento)
        {
            using (var repositorio = new DAL.Repositorio.XmlDocumentoEletronico())
            {
                repositorio.CancelaXml(chaveAcesso, dataCancelamento, numeroProtocoloCancelamento, motivoCancelamento);
            }
        }
    }
}
