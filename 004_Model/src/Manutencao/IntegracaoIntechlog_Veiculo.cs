/*
 * Logs one vehicle exchange with the partner integration, holding the plate, an action code and a
 * situation code, the JSON in both directions and a nullable retry count; the long Id is the only
 * key field.
 */
using System;
using System.Text;

namespace Model.Manutencao
{
    /// <summary>
    /// Log of one vehicle call to the partner integration (manutencao.integracaointechlog_veiculo).
    /// </summary>
    public class IntegracaoIntechlog_Veiculo : Model.Base.IModel
    {
        public long Id { get; set; }
        /// <summary>
        /// The plate is not part of key, so two log rows for the same plate differ in key only by
        /// Id.
        /// </summary>
        public string placaveiculo { get; set; }
        public int Acao { get; set; }
        public int Situacao { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRetorno { get; set; }
        public string MensagemRetorno { get; set; }
        public DateTime DtInc { get; set; }
        public DateTime? DtAlt { get; set; }
        public int? QtdTentativaTransmissao { get; set; }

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
