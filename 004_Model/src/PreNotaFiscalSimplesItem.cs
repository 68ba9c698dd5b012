/*
 * Item row keyed by the pair idNota_id and sequenciaItem, so the same sequence number may repeat
 * across pre-invoices but not within one. The accounting fields are nullable ints and the value
 * fields are nullable decimals.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Item of a simple pre-invoice (idNota_id): product, quantity, values and the accounting codes it
    /// goes to.
    /// </summary>
    public class PreNotaFiscalSimplesItem : Model.Base.IModel
    {
        public int idNota_id { get; set; }
        public int sequenciaItem { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        /// <summary>
        /// Not part of key, so it does not make two rows distinct under key.
        /// </summary>
        public int diferenciadorSequencia { get; set; }
        public DateTime dtinc { get; set; }
        public string produto { get; set; }
        public int? grupoProduto { get; set; }
        public int? subGrupoProduto { get; set; }
        /// <summary>
        /// reduzido, basePara and centroCusto are nullable, so an item may carry none of them.
        /// </summary>
        public int? reduzido { get; set; }
        public int? basePara { get; set; }
        public int? centroCusto { get; set; }
        public int? tipoCombustivel { get; set; }
        public string complementoDescricaoProduto { get; set; }
        public decimal? quantidade { get; set; }
        public decimal? valorUnitario { get; set; }
        public decimal? valorTotal { get; set; }
        public decimal? valorDesconto { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("IdNota_id {0}, ", idNota_id);
            s.AppendFormat("SequenciaItem {0}, ", sequenciaItem);
            return s.ToString();
        }

        /// <summary>
        /// Key order: idNota_id, sequenciaItem.
        /// </summary>
        public object[] key()
        {
            // For idNota_id 15 and sequenciaItem 2 this returns {15, 2}, boxed ints in the same
            // order keyToString prints them.
            Object[] key = new Object[2];
            key.SetValue(idNota_id, 0);
            key.SetValue(sequenciaItem, 1);
            return key;
        }
    }
}
