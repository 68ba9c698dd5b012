/*
 * Service entry of a client with all numbers nullable. toCliente nevertheless requires id, tipo,
 * status and codigoservico to be set.
 */
using Newtonsoft.Json;

namespace BLL.NorveTor.Entrada
{
    public class ClienteServico
    {
        public ClienteServico()
        {
        }
        public long? id { get; set; }
        public int? idCliente { get; set; }
        public int? ativoInativo { get; set; }
        public string nomeservico { get; set; }
        /// <summary>
        /// Text in the exact yyyy-MM-dd HHmmss form that toCliente parses; null means no last run.
        /// </summary>
        public string dtultimaexecucao { get; set; }
        public int? tipo { get; set; }
        public int? status { get; set; }
        public int? codigoservico { get; set; }
        public int? servicoComErro { get; set; }
        public string versao { get; set; }
    }
}
