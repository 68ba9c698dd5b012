// Replacement for the WebRPT service (WebRPT.asmx, SOAP 1.1), the remote report renderer, written
// for this project. GerarPDF answers each file asked for (ImpItem) with a real PDF
// (iTextSharp.LGPLv2.Core) naming the report and listing its parameters; quantidadeRegistro is the
// number of parameters. A report without a name or without files is refused with
// situacaoProcessamento 1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Servidores
{
    /// <summary>
    /// Parses the SOAP envelope down to solicImp and walks each Rpt under RPT; every ImpItem
    /// becomes a RetImpItem whose PDF lists its Param entries as "nome = valor" lines. The first
    /// report lacking a name or items stops the loop, and then retImpList, including items already
    /// built, is left out of the reply, which only carries the status and message.
    /// </summary>
    public class WebRPT : ServidorHttp
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace tempuri = "http://tempuri.org/";

        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            response.ContentType = "text/xml; charset=utf-8";
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.EndsWith("/WebRPT.asmx", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 404;
                return "";
            }

            XElement solicitacao = XDocument.Parse(corpo).Root.Element(soap + "Body").Element(tempuri + "GerarPDF").Element(tempuri + "solicImp");
            XElement resultado = new XElement(tempuri + "GerarPDFResult");
            XElement lista = new XElement(tempuri + "retImpList");
            string erro = null;
            foreach (XElement rpt in solicitacao.Element(tempuri + "RPT").Elements(tempuri + "Rpt"))
            {
                string nome = (string)rpt.Element(tempuri + "nome");
                var itens = rpt.Element(tempuri + "impList")?.Elements(tempuri + "ImpItem").ToList();
                if (string.IsNullOrEmpty(nome) || itens == null || itens.Count == 0)
                {
                    erro = "Relatório sem nome ou sem arquivo a gerar";
                    break;
                }
                foreach (XElement item in itens)
                {
                    var parametros = (item.Element(tempuri + "paramList")?.Elements(tempuri + "Param") ?? Enumerable.Empty<XElement>())
                        .Select(p => (string)p.Element(tempuri + "nome") + " = " + (string)p.Element(tempuri + "valor")).ToList();
                    lista.Add(new XElement(tempuri + "RetImpItem",
                        new XElement(tempuri + "arquivoGerado", Convert.ToBase64String(pdf(nome, (string)item.Element(tempuri + "nomePDF"), parametros.ToArray()))),
                        new XElement(tempuri + "quantidadeRegistro", parametros.Count)));
                }
            }
            resultado.Add(new XElement(tempuri + "situacaoProcessamento", erro == null ? 0 : 1),
                          new XElement(tempuri + "mensagemRespota", erro ?? "Arquivo(s) gerado(s) com sucesso"));
            if (erro == null)
            {
                resultado.Add(lista);
            }
            return new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(tempuri + "GerarPDFResponse", resultado)))).ToString(SaveOptions.DisableFormatting);
        }

        private static byte[] pdf(string relatorio, string nomePDF, string[] parametros)
        {
            using (var saida = new MemoryStream())
            {
                var documento = new Document();
                PdfWriter.GetInstance(documento, saida);
                documento.Open();
                documento.Add(new Paragraph("Relatório " + relatorio));
                documento.Add(new Paragraph(nomePDF ?? ""));
                foreach (string parametro in parametros)
                {
                    documento.Add(new Paragraph(parametro));
                }
                documento.Close();
                return saida.ToArray();
            }
        }
    }
}
