/*
 * Sends an object as a JSON POST and reports the outcome through retConsultaWS instead of
 * throwing. MakeRequestWS blocks until the async worker finishes. The worker joins URL and
 * endpoint, posts, and sorts the response into three outcomes: success, BadRequest, and any other
 * failure. Connection-level WebException statuses get fixed messages; all other exceptions carry
 * their own message. Failures are logged, and the sent JSON and the URL are written to the debug
 * log.
 */
using Model.IntegracaoVeiculo.SmarTec;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace BLL.IntegracaoVeiculo.Smartec
{
    public class SmartecMakeRequestWS
    {
        /// <summary>
        /// Polls the task until it completes, then returns Result. The worker catches every
        /// exception, so this returns a result object rather than throwing.
        /// </summary>
        public retConsultaWS MakeRequestWS(Object pJsonEnvio, string pUrl, string pEndPoint)
        {
            Task<retConsultaWS> retorno = this.MakeRequestRestWS(pJsonEnvio, pUrl, pEndPoint);
            do { } while (!retorno.IsCompleted);
            return retorno.Result;
        }

        /// <summary>
        /// Erro starts false and is set true only on non-BadRequest HTTP failures or on exceptions.
        /// </summary>
        private async Task<retConsultaWS> MakeRequestRestWS(Object pJsonEnvio, string pUrl, string pEndPoint)
        {
            retConsultaWS _retornoWS = new retConsultaWS();
            _retornoWS.Erro = false;

            try
            {
                string cUrl = pUrl;
                // A slash is added only when missing. "base" + "ep" and "base/" + "ep" both give
                // "base/ep". An empty endpoint leaves the URL unchanged.
                if (!String.IsNullOrEmpty(pEndPoint))
                {
                    cUrl = String.Concat(cUrl, (cUrl.EndsWith("/") ? "" : "/"), pEndPoint);
                }

                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(300000);
                    // ServicePointManager.SecurityProtocol is static, so this allowance for TLS
                    // 1.0, 1.1 and 1.2 applies to the whole process, not just this client.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                    HttpResponseMessage httpResponse = null;
                    var json = new JavaScriptSerializer().Serialize(pJsonEnvio);
                    using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                    {
                        // JsonEnvio is read back from the content, which gives the same text that
                        // is actually posted.
                        _retornoWS.JsonEnvio = await content.ReadAsStringAsync();

                        Logger.Logger.debug("Debug Log", "JSON ENVIO: " + _retornoWS.JsonEnvio, "Debug Teste");
                        Logger.Logger.debug("Debug Log", "URL: " + cUrl, "Debug Teste");

                        httpResponse = await client.PostAsync(cUrl, content);
                    }

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        _retornoWS.Erro = true;
                        _retornoWS.Mensagem = string.Format("Não foi possível consumir o Web Service {0} - status code: {1}, ReasonPhrase: {2}, RequestMessage: {3}.",
                        "Smartec", httpResponse.StatusCode, httpResponse.ReasonPhrase, httpResponse.RequestMessage);
                        // A BadRequest is treated as a call that completed but was rejected. Erro
                        // goes back to false, Sucesso is false, and the response body is kept in
                        // JsonRetorno for the caller to read. The status message set just above
                        // stays in Mensagem.
                        if (httpResponse.StatusCode == System.Net.HttpStatusCode.BadRequest)
                        {
                            _retornoWS.Erro = false;
                            _retornoWS.Sucesso = false;
                            _retornoWS.JsonRetorno = await httpResponse.Content.ReadAsStringAsync();
                        }
                    }
                    else
                    {
                        // Only a success status sets Sucesso true. Other failures leave Sucesso at
                        // its default and JsonRetorno unset.
                        _retornoWS.Erro = false;
                        _retornoWS.Sucesso = true;
                        _retornoWS.JsonRetorno = await httpResponse.Content.ReadAsStringAsync();
                    }
                }
            }
            catch (System.Net.WebException webEx)
            {
                _retornoWS.Erro = true;
                _retornoWS.JsonRetorno = "";

                // ConnectFailure and Timeout each get a fixed message that is both logged and
                // returned. Any other status returns the exception's own message.
                switch (webEx.Status)
                {
                    case System.Net.WebExceptionStatus.ConnectFailure:
                        {
                            Logger.Logger.error(this.ToString(), webEx.Message, "Falha na conexao com o IntechLog Envio Coleta.");
                            _retornoWS.Mensagem = "Falha na conexao com o IntechLog Envio Coleta.";
                            break;
                        }
                    case System.Net.WebExceptionStatus.Timeout:
                        {
                            Logger.Logger.error(this.ToString(), webEx.Message, "Sistema IntechLog Envio Coleta nao pode realizar a pesquisa.");
                            _retornoWS.Mensagem = "Sistema IntechLog Envio Coleta nao pode realizar a pesquisa.";
                            break;
                        }
                    default:
                        {
                            Logger.Logger.error(this.ToString(), webEx);
                            _retornoWS.Mensagem = webEx.Message;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any other exception is written to the debug log with its time, message and inner
                // exception, logged as an error, and returned with Erro true and an empty
                // JsonRetorno.
                Logger.Logger.debug("Debug Log", "Hora exception: " + DateTime.Now, "Debug Teste");
                Logger.Logger.debug("Debug Log", "Exception Message: " + ex.Message, "Debug Teste");
                Logger.Logger.debug("Debug Log", "Exception InnerException: " + ex.InnerException, "Debug Teste");
                Logger.Logger.error(this.ToString(), ex);
                _retornoWS.Erro = true;
                _retornoWS.Mensagem = ex.Message;
                _retornoWS.JsonRetorno = "";
            }

            return _retornoWS;
        }
    }
}
