// Replacement for the link-encryption service of the Ixlanor server
// ({URLIXLANOR}/web/services/cryptoprovider.svc/rest/EncryptUrl), written for this project. It
// takes the link sent in the body ({url:<link>}) and answers {"absoluteUrl": ...}: an address under
// this server whose last segment is the link in URL-safe Base64, so the answer follows from the
// link and can be turned back into it.
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Servidores
{
    public class CriptografiaUrl : ServidorHttp
    {
        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            Match url = Regex.Match(corpo ?? "", "^\\s*\\{\\s*\"?url\"?\\s*:\\s*\"?(.*?)\"?\\s*\\}\\s*$", RegexOptions.Singleline);
            if (!request.Url.AbsolutePath.EndsWith("/web/services/cryptoprovider.svc/rest/EncryptUrl", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 404;
                return "";
            }
            if (!url.Success || url.Groups[1].Value == "")
            {
                response.StatusCode = 400;
                return JsonConvert.SerializeObject(new { erro = "url ausente" });
            }
            return JsonConvert.SerializeObject(new { absoluteUrl = Url + "/web/u/" + token(url.Groups[1].Value) });
        }

        /// <summary>
        /// The link in URL-safe Base64 without padding.
        /// </summary>
        public static string token(string link)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(link)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
