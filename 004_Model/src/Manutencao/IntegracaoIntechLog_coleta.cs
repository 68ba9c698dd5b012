/*
 * Logs one collection-order exchange with the partner integration, storing the request and reply
 * JSON, a situation code and a message; Id alone is the key, and the document fields from Grupo to
 * Numero identify the collection without entering key.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Log of one collection-order call to the partner integration (manutencao.integracaointechlog_coleta).
    /// </summary>
    public class IntegracaoIntechLog_coleta : Model.Base.IModel
    {
        public long Id { get; set; }
        public int Situacao { get; set; }
        public string MensagemRetorno { get; set; }
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int Filial { get; set; }
        public int Unidade { get; set; }
        public int DiferenciadorNumero { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRetorno { get; set; }
        public DateTime DtInc { get; set; }
        /// <summary>
        /// DtAlt is null until it is set, while DtInc is a plain DateTime and so holds
        /// DateTime.MinValue if never assigned.
        /// </summary>
        public DateTime? DtAlt { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", Id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: Id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(Id, 0);
            return key;
        }
    }
}
