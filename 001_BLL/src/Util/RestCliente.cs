using System;
using System.IO;
using System.Net;
using System.Text;
using Model;

namespace Util
{
    /// <summary>
    /// HTTP client for one service method: the request goes to endPoint + metodoServico with the
    /// given verb and content type.
    /// </summary>
    public class RestCliente
    {
        private readonly string endPoint;
        private readonly MetodoEnvio metodo;
        private readonly string contentType;
        private readonly string metodoServico;
        private string usuario;
        private string senha;

        /// <summary>
        /// Body of the request, sent as UTF-8; only a POST sends it.
        /// </summary>
        public string postDados { get; set; }

        public RestCliente(string endPoint, MetodoEnvio metodo, string contentType, string metodoServico)
        {
            this.endPoint = endPoint;
            this.metodo = metodo;
            this.contentType = contentType;
            this.metodoServico = metodoServico;
        }

        /// <summary>
        /// Credentials sent with every request as HTTP Basic authentication.
        /// </summary>
        public void login(string usuario, string senha)
        {
            this.usuario = usuario;
            this.senha = senha;
        }

        /// <summary>
        /// Sends the request. A 2xx answer gives Sucesso with the response body; any failure (no
        /// connection, an error status) gives Erro with the error response body when there is one,
        /// else the exception message. It never throws.
        /// </summary>
        public RestRetorno MakeRequest()
        {
            RestRetorno restRetorno = new RestRetorno();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endPoint + metodoServico);
                request.Method = metodo.ToString();
                request.ContentType = contentType;

                if (usuario != null)
                {
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(usuario + ":" + senha));
                }

                if (metodo == MetodoEnvio.POST)
                {
                    byte[] corpo = Encoding.UTF8.GetBytes(postDados ?? "");
                    request.ContentLength = corpo.Length;
                    if (corpo.Length > 0)
                    {
                        using (Stream saida = request.GetRequestStream())
                        {
                            saida.Write(corpo, 0, corpo.Length);
                        }
                    }
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader leitor = new StreamReader(response.GetResponseStream()))
                {
                    restRetorno.retorno = leitor.ReadToEnd();
                    restRetorno.situacao = SituacaoRetorno.Sucesso;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (StreamReader leitor = new StreamReader(ex.Response.GetResponseStream()))
                {
                    restRetorno.retorno = leitor.ReadToEnd();
                }
                ex.Response.Dispose();
                restRetorno.situacao = SituacaoRetorno.Erro;
            }
            catch (Exception ex)
            {
                restRetorno.retorno = ex.Message;
                restRetorno.situacao = SituacaoRetorno.Erro;
            }
            return restRetorno;
        }
    }
}
