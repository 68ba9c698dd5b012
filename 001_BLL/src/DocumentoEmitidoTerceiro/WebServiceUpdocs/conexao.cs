/*
 * Posts a serialized object as JSON to a base URL plus method name, with headers registered
 * beforehand through addHeader. Enviar never throws: HTTP failures and exceptions are both
 * reported through retornoWsUpdocs.erro and mensagem. TransmitirUpDocs is the synchronous entry
 * point that callers use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Web.Script.Serialization;

namespace BLL.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class conexao
    {
        /// <summary>
        /// Headers collected by addHeader and copied onto the request in Enviar.
        /// </summary>
        private Dictionary<string, string> headerParametro { get; set; }

        public conexao()
        {
            this.headerParametro = new Dictionary<string, string>();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each header name can be added only once per
        /// instance.
        /// </summary>
        public void addHeader(string pKey, string pValue)
        {
            this.headerParametro.Add(pKey, pValue);
        }

        /// <summary>
        /// Creates a new HttpClient on every call with a five-minute timeout (300000 ms). The URL
        /// is base + "/" + method, with no check for a trailing slash on the base.
        /// </summary>
        public async Task<retornoWsUpdocs> Enviar(Object pJsonEnvio, string pMetodo, string pUrlWebService)
        {
            retornoWsUpdocs retornoWS = new retornoWsUpdocs();
            try
            {
                HttpClient client = new HttpClient();
                client.Timeout = TimeSpan.FromMilliseconds(300000);
                HttpResponseMessage httpResponse = null;
                var cUrlCompleto = pUrlWebService + "/" + pMetodo;

                var json = new JavaScriptSerializer().Serialize(pJsonEnvio);

                // The outgoing JSON is stored before sending, so it is available in the result
                // even when the call fails.
                retornoWS.JsonEnvio = json;

                var content = new StringContent(json, Encoding.UTF8, "application/json");

                foreach (var item in this.headerParametro)
                {
                    client.DefaultRequestHeaders.Add(item.Key, item.Value);
                }

                httpResponse = await client.PostAsync(cUrlCompleto, content);

                // A non-success status gives erro true and a message with the method, status code,
                // reason phrase and request; jsonRetorno stays null.
                if (!httpResponse.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service {0} - status code: {1}, ReasonPhrase: {2}, RequestMessage: {3}.",
                    pMetodo, httpResponse.StatusCode, httpResponse.ReasonPhrase, httpResponse.RequestMessage);
                }
                else
                {
                    retornoWS.erro = false;
                    retornoWS.jsonRetorno = await httpResponse.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Any exception, including a timeout, is folded into mensagem as message, inner
                // exception and stack trace instead of propagating.
                retornoWS.erro = true;
                retornoWS.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", message, innerException, stackTrace);
            }

            return retornoWS;
        }

        /// <summary>
        /// Polls the task until it completes and then returns Result. Because Enviar catches its
        /// own exceptions, Result yields a retornoWsUpdocs rather than throwing.
        /// </summary>
        public retornoWsUpdocs TransmitirUpDocs(Object pJson, string pMetodo, string pUrl)
        {
            Task<retornoWsUpdocs> retorno = this.Enviar(pJson, pMetodo, pUrl);
            do { } while (!retorno.IsCompleted);
            return retorno.Result;
        }
    }
}
