// Stand-in for the HTTP front of the NorveTor hub, which is not in the code (written for this
// project). POST .../setcliente with HTTP Basic credentials and a BLL.NorveTor.Entrada.Cliente JSON
// body: the credentials go to BLL.Cliente.login (401 when no client has them) and, as the client's
// usuario and senha, with the posted client to BLL.Cliente.atualizaCliente, whose answer is
// returned (200 for "Sucesso", 500 otherwise).
using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Servidores
{
    public class HubNorveTor : ServidorHttp
    {
        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.EndsWith("/setcliente"))
            {
                response.StatusCode = 404;
                return "";
            }
            string autorizacao = request.Headers["Authorization"] ?? "";
            string[] login = autorizacao.StartsWith("Basic ")
                ? Encoding.UTF8.GetString(Convert.FromBase64String(autorizacao.Substring(6))).Split(new[] { ':' }, 2)
                : new string[0];
            if (login.Length != 2 || !new BLL.Cliente().login(login[0], login[1]))
            {
                response.StatusCode = 401;
                return JsonConvert.SerializeObject("Sem Login");
            }
            var cliente = JsonConvert.DeserializeObject<BLL.NorveTor.Entrada.Cliente>(corpo);
            cliente.usuario = login[0];
            cliente.senha = login[1];
            string resultado = new BLL.Cliente().atualizaCliente(cliente);
            response.StatusCode = resultado == "Sucesso" ? 200 : 500;
            return JsonConvert.SerializeObject(resultado);
        }
    }
}
