/*
 * Entity of a DPVAT amount due for one vehicle lookup, linked by IdGerenciadoraDocumentalVeiculo,
 * with a base date, an optional value and an optional due date; keyed only by Id.
 */
using System;
using System.Text;

namespace Model.Ixlanor
{
    /// <summary>
    /// DPVAT due of a vehicle lookup (ixlanor.gerenciadoradocumentalveiculo_dpvat).
    /// </summary>
    public class GerenciadoraDocumentalVeiculoDpvat : Model.Base.IModel
    {
        public long Id { get; set; }
        public long IdGerenciadoraDocumentalVeiculo { get; set; }
        public DateTime DtBase { get; set; }
        /// <summary>
        /// Valor and DtVencimento are nullable, so a row can be stored without an amount or a due
        /// date.
        /// </summary>
        public decimal? Valor { get; set; }
        public DateTime? DtVencimento { get; set; }
        public DateTime DtInc { get; set; }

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
