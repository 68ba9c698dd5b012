// Stand-in for the UpDocs web service that BLL.DocumentoEmitidoTerceiro.DocumentoTerceiro.consultaDocumento
// calls (POST {urlUpDocs}/consultaDocumentosPorData), written for this project. It checks the
// client_id and client_secret headers against the client it was given (401 otherwise) and answers
// each body {"data":"yyyyMMdd"} with {success, message}: success for a valid date not after today,
// otherwise the reason. The dates asked for are kept in datas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class UpDocs : ServidorHttp
    {
        private readonly string clientId;
        private readonly string clientSecret;

        /// <summary>
        /// Dates (yyyyMMdd) of the accepted requests, in order.
        /// </summary>
        public List<string> datas { get; } = new List<string>();

        public UpDocs(string clientId, string clientSecret)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
        }

        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.EndsWith("/consultaDocumentosPorData"))
            {
                response.StatusCode = 404;
                return "";
            }
            if (request.Headers["client_id"] != clientId || request.Headers["client_secret"] != clientSecret)
            {
                response.StatusCode = 401;
                return JsonConvert.SerializeObject(new { success = false, message = "client_id ou client_secret inválido" });
            }
            string data = (string)JObject.Parse(corpo)["data"];
            DateTime dia;
            if (!DateTime.TryParseExact(data, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dia))
                return JsonConvert.SerializeObject(new { success = false, message = "Data inválida: " + data });
            if (dia > DateTime.Today)
                return JsonConvert.SerializeObject(new { success = false, message = "Data futura: " + data });
            lock (datas) datas.Add(data);
            return JsonConvert.SerializeObject(new { success = true, message = "Documentos de " + dia.ToString("dd/MM/yyyy") + " reenviados" });
        }
    }
}
