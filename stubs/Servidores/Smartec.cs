// Replacement for the Smartec traffic-fines web service (POST {Url}/api/Infracoes), written for
// this project. It keeps the fines a test gives it (adicionaInfracao) and answers a query
// {Renavam, DataPesquisa "dd/MM/yyyy", Token, ...} with the fines of that RENAVAM committed on or
// after that date, as a JSON array (dates dd/MM/yyyy, time HH:mm or the text the test gives,
// values in the Brazilian format).
// A bad token, an unknown RENAVAM or a bad date are answered with status 400 and
// [{"IdErro": n, "Message": "..."}].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Smartec : ServidorHttp
    {
        /// <summary>
        /// A fine as the service holds it.
        /// </summary>
        public class Infracao
        {
            public string placa { get; set; }
            public string renavam { get; set; }
            public DateTime data { get; set; }
            public DateTime vencimento { get; set; }
            public int codigo { get; set; }
            public string descricao { get; set; }
            public decimal valorAPagar { get; set; }
            public decimal valorComDesconto { get; set; }
            public decimal descontoPerdido { get; set; }
            public string local { get; set; }
            public string municipio { get; set; }
            public string guia { get; set; }
            public string ait { get; set; }
            public string codigoOrgao { get; set; }
            public string boleto { get; set; }
            /// <summary>
            /// Time of the fine as the service sends it, when not that of data (e.g. empty).
            /// </summary>
            public string hora { get; set; }
        }

        private static readonly CultureInfo brasil = new CultureInfo("pt-BR");
        private readonly string token;
        private readonly ConcurrentDictionary<string, List<Infracao>> infracoes = new ConcurrentDictionary<string, List<Infracao>>();

        /// <summary>
        /// token is the only one the service accepts.
        /// </summary>
        public Smartec(string token)
        {
            this.token = token;
        }

        public void adicionaInfracao(Infracao infracao)
        {
            List<Infracao> lista = infracoes.GetOrAdd(infracao.renavam, r => new List<Infracao>());
            lock (lista) lista.Add(infracao);
        }

        protected override string responde(HttpListenerRequest request, string corpo, HttpListenerResponse response)
        {
            if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.TrimEnd('/').EndsWith("/api/Infracoes", StringComparison.OrdinalIgnoreCase))
            {
                response.StatusCode = 404;
                return erro(404, "Recurso " + request.HttpMethod + " " + request.Url.AbsolutePath + " não encontrado.");
            }

            JObject consulta;
            try
            {
                consulta = JObject.Parse(corpo);
            }
            catch (JsonException)
            {
                response.StatusCode = 400;
                return erro(99, "Requisição inválida.");
            }

            if ((string)consulta["Token"] != token)
            {
                response.StatusCode = 400;
                return erro(1, "Token inválido.");
            }

            string renavam = (string)consulta["Renavam"];
            List<Infracao> doVeiculo;
            if (renavam == null || !infracoes.TryGetValue(renavam, out doVeiculo))
            {
                response.StatusCode = 400;
                return erro(2, "Renavam " + renavam + " não localizado.");
            }

            DateTime inicio;
            if (!DateTime.TryParseExact((string)consulta["DataPesquisa"], "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out inicio))
            {
                response.StatusCode = 400;
                return erro(3, "Data de pesquisa inválida.");
            }

            var resposta = new JArray();
            lock (doVeiculo)
            {
                foreach (Infracao i in doVeiculo.Where(i => i.data.Date >= inicio))
                {
                    resposta.Add(new JObject
                    {
                        ["IdErro"] = null,
                        ["Message"] = null,
                        ["placa"] = i.placa,
                        ["renavam"] = i.renavam,
                        ["data_infracao"] = i.data.ToString("dd/MM/yyyy", brasil),
                        ["hora_infracao"] = i.hora ?? i.data.ToString("HH:mm", brasil),
                        ["vencimento_infracao"] = i.vencimento.ToString("dd/MM/yyyy", brasil),
                        ["codigo_infracao"] = i.codigo.ToString(brasil),
                        ["descricao"] = i.descricao,
                        ["valor_a_pagar"] = i.valorAPagar.ToString("0.00", brasil),
                        ["valor_com_desconto"] = i.valorComDesconto.ToString("0.00", brasil),
                        ["desconto_perdido"] = i.descontoPerdido.ToString("0.00", brasil),
                        ["local_infracao"] = i.local,
                        ["municipio"] = i.municipio,
                        ["guia"] = i.guia,
                        ["ait"] = i.ait,
                        ["codigo_orgao"] = i.codigoOrgao,
                        ["boleto"] = i.boleto
                    });
                }
            }
            return resposta.ToString(Formatting.None);
        }

        private static string erro(int id, string mensagem)
        {
            return new JArray(new JObject { ["IdErro"] = id, ["Message"] = mensagem }).ToString(Formatting.None);
        }
    }
}
