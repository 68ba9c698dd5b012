/*
 * Entity of IPVA instalment data for one vehicle lookup, linked by
 * IdGerenciadoraDocumentalVeiculo: an instalment number, value and due date, plus single-payment
 * value and due date, each with and without discount. Keyed only by Id.
 */
using System;
using System.Text;

namespace Model.Ixlanor
{
    /// <summary>
    /// IPVA instalments of a vehicle lookup (ixlanor.gerenciadoradocumentalveiculo_ipva).
    /// </summary>
    public class GerenciadoraDocumentalVeiculoIPVA : Model.Base.IModel
    {
        public long Id { get; set; }
        public long IdGerenciadoraDocumentalVeiculo { get; set; }
        public DateTime DtBase { get; set; }
        /// <summary>
        /// Every instalment and single-payment field is nullable on its own, so a row can carry
        /// only the instalment part, only a single-payment part, or both.
        /// </summary>
        public int? NumeroCota { get; set; }
        public decimal? ValorCota { get; set; }
        public DateTime? VencimentoCota { get; set; }
        public decimal? ValorCotaUnica { get; set; }
        public DateTime? VencimentoCotaUnica { get; set; }
        public decimal? ValorCotaUnicaSemDesconto { get; set; }
        public DateTime? VencimentoCotaUnicaSemDesconto { get; set; }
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
