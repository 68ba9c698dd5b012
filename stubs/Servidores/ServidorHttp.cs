// Base of the small HTTP servers in stubs/ that stand in for the partner services the jobs call
// (written for this project). Each listens on 127.0.0.1 on a free port and answers from the
// request; Url gives the address the settings point at.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servidores
{
    public abstract class ServidorHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public int Porta { get; private set; }

        /// <summary>
        /// Address of the server, without a trailing slash, e.g. http://127.0.0.1:40123
        /// </summary>
        public string Url { get { return "http://127.0.0.1:" + Porta; } }

        protected ServidorHttp()
        {
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            Porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            thread = new Thread(atende) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Answers one request: sets the status and the content type and returns the body.
        /// </summary>
        protected abstract string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response);

        private void atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string corpo;
                    using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8)) corpo = leitor.ReadToEnd();
                    contexto.Response.ContentType = "application/json; charset=utf-8";
                    byte[] resposta = Encoding.UTF8.GetBytes(responde(contexto.Request, corpo, contexto.Response) ?? "");
                    contexto.Response.ContentLength64 = resposta.Length;
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                }
                catch (Exception e)
                {
                    try { contexto.Response.StatusCode = 500; byte[] erro = Encoding.UTF8.GetBytes(e.Message); contexto.Response.OutputStream.Write(erro, 0, erro.Length); } catch (Exception) { }
                }
                finally
                {
                    try { contexto.Response.Close(); } catch (Exception) { }
                }
            }
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }
    }
}
