/*
 * Handles third-party electronic documents: importing an XML, cancelling one by access key, and
 * querying a remote document web service over a date range. Importar and consultaDocumento rely on
 * the thread-static group and company fields of IxlanorEmpresaConfiguracao. Those fields are
 * filled by a successful validaToken call on the same thread, so that call must come first.
 * Cancelar runs validaDadosCancelamento before handing off to BLL.XmlDocumentoEletronico.
 * consultaDocumento sends one request per day through conexao and stops at the first failed day.
 */
using System;
using Model;
using BLL;
using BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Web;
using BLL.Ixlanor;

namespace BLL.DocumentoEmitidoTerceiro
{
    public class DocumentoTerceiro
    {
        /// <summary>
        /// Builds the record with sequence 0, the current time and inclusion type 14. Group,
        /// company and branch come from the thread-static fields, so they are zero unless
        /// validaToken succeeded earlier on this thread.
        /// </summary>
        public void Importar(string pConteudoXml)
        {
            var model = new Model.XmlDocumentoEletronico()
            {
                sequencia = 0,
                dtinc = DateTime.Now,
                tipoInclusao = 14,
                conteudoXml = pConteudoXml
            };
            ((Model.Base.Documento)model).Grupo = IxlanorEmpresaConfiguracao.grupo;
            ((Model.Base.Documento)model).Empresa = IxlanorEmpresaConfiguracao.empresa;
            ((Model.Base.Documento)model).Filial = IxlanorEmpresaConfiguracao.filial;

            var xml = new BLL.XmlDocumentoEletronico();
            xml.importaXmlDocumentoEletronico(model, true);
        }
        /// <summary>
        /// Validation runs before the date conversion, so a missing XML or an empty date surfaces
        /// as an ArgumentException. Without it, Convert.ToDateTime would quietly turn a null string
        /// into DateTime.MinValue.
        /// </summary>
        public void Cancelar(string pChaveacesso, string pDataCancelamento, long? pNumeroProtocolo, string pMotivoCancelamento)
        {
            validaDadosCancelamento(pChaveacesso, pDataCancelamento);

            var xml = new XmlDocumentoEletronico();
            xml.cancelaXml(pChaveacesso, Convert.ToDateTime(pDataCancelamento), pNumeroProtocolo, pMotivoCancelamento);
        }
        /// <summary>
        /// Checks that an XML exists for the access key first, then that a cancellation date was
        /// given; either failure throws ArgumentException naming the key.
        /// </summary>
        public void validaDadosCancelamento(string pChaveacesso, string pDataCancelamento)
        {
            var xml = new BLL.XmlDocumentoEletronico();
            

            if (!xml.verificaExisteXml(pChaveacesso))
                throw new ArgumentException("Não foi encontrado XML da chave de acesso " + pChaveacesso + " para cancelamento");

            if (string.IsNullOrEmpty(pDataCancelamento))
                throw new ArgumentException("Data de cancelamento não informada para chave de acesso " + pChaveacesso);
        }
        public retornoWsUpdocs consultaDocumento(string pToken, string pCnpjFilial, string pDataInicial, string pDataFinal)
        {
            var r = new retornoWsUpdocs();

            // Both dates are parsed with the current culture; a string that does not parse throws
            // before any request is sent.
            var dtInicio = Convert.ToDateTime(pDataInicial);
            var dtFinal = Convert.ToDateTime(pDataFinal);

            string url = Logger.Logger.buscaParametro("urlUpDocs");

            var bllIxlanorEmpresaConfiguracao = new IxlanorEmpresaConfiguracao();
            var modelIxlanorEmpresaConfiguracao = bllIxlanorEmpresaConfiguracao.select();
            var wsUpdocs = new conexao();

            wsUpdocs.addHeader("client_id", pCnpjFilial);
            // select() finds the configuration by the thread-static group and company, so a
            // matching row must exist: its tokenAcessoUpDocs is read directly and sent as
            // client_secret next to the branch CNPJ as client_id.
            wsUpdocs.addHeader("client_secret", modelIxlanorEmpresaConfiguracao.tokenAcessoUpDocs);

            // The range is inclusive and steps one day at a time. Equal start and end dates give
            // one call. A start after the end gives none, and the method returns a fresh result
            // with erro false and no JSON.
            for (var data = dtInicio; data <= dtFinal; data += TimeSpan.FromDays(1))
            {
                var envioConsulta = new BodyEnvio();
                var dConsulta = new dataConsulta();
                // Only the dataConsulta object is transmitted, so each request body serializes as
                // {"data":"yyyyMMdd"} for that day.
                dConsulta.data = data.ToString("yyyyMMdd");
                envioConsulta.data = dConsulta;

                try
                {
                    r = wsUpdocs.TransmitirUpDocs(envioConsulta.data, "consultaDocumentosPorData", url);

                    if (r.erro)
                        return r;

                    // Only success and message are read from the reply; a false success is turned
                    // into an error result carrying the service's message.
                    var retornoWs = new JavaScriptSerializer().Deserialize<retornoWsConsultaDocumento>(r.jsonRetorno);

                    if (!retornoWs.success)
                    {
                        r.mensagem = retornoWs.message;
                        r.erro = true;
                    }

                    if (r.erro)
                        return r;
                }
                catch
                {
                    throw;
                }
            }

            // When every day succeeds, the result returned is that of the last day queried.
            return r;
        }

    }
}
