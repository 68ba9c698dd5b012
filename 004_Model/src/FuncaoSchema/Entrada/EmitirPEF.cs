/*
 * Collects every value the issuing function needs in one row: who issues it, which document it
 * belongs to, how the advance, the balance and the toll voucher are paid, and the fees charged.
 * The int properties are not nullable, so any left unset are passed as 0, while the nullable ones
 * are passed as null.
 */
using System;

namespace Model.FuncaoSchema.Entrada
{
    /// <summary>
    /// Input row of the function that issues an electronic freight payment.
    /// </summary>
    public class EmitirPEF
    {
        /// <summary>
        /// Issuer context: the unit and the user the payment is issued under.
        /// </summary>
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int codigousuario { get; set; }
        /// <summary>
        /// Key of the document the payment belongs to, from its type through its sequence number.
        /// </summary>
        public int tipoDocumento { get; set; }
        public int grupoDocumento { get; set; }
        public int empresaDocumento { get; set; }
        public int filialDocumento { get; set; }
        public int unidadeDocumento { get; set; }
        public string CnpjCpfCodigoEmissorDocumento { get; set; }
        public DateTime? DataEmissaoDocumento { get; set; }
        public int diferenciadorNumeroDocumento { get; set; }
        public int serieDocumento { get; set; }
        public int numeroSequenciaDocumento { get; set; }
        /// <summary>
        /// Payment of the advance: form, deposit account and card.
        /// </summary>
        public int formaPagamento { get; set; }
        public int tipoContaDepositoFrete { get; set; }
        public int bancoDepositoFrete { get; set; }
        public string agenciaDepositoFrete { get; set; }
        public string contaDepositoFrete { get; set; }
        public string CnpjCpfCodigoAdministradoraPef { get; set; }
        public int vinculoAdministradoraPef { get; set; }
        public string numeroCartao { get; set; }
        public int administradoraPef { get; set; }
        public int tipoFavorecidoAdiantamento { get; set; }
        /// <summary>
        /// Balance payment fields, in lowercase but parallel to the advance ones above.
        /// </summary>
        public int tipofavorecidosaldo { get; set; }
        public int formapagamentosaldo { get; set; }
        public int tipocontadepositofretesaldo { get; set; }
        public int bancodepositofretesaldo { get; set; }
        public string agenciadepositofretesaldo { get; set; }
        public string contadepositofretesaldo { get; set; }
        public string numerocartaosaldo { get; set; }
        /// <summary>
        /// Toll voucher: nullable solution and favoured-party type, then card, tag and vehicle
        /// category.
        /// </summary>
        public int? SolucaoValePedagioPEF { get; set; }
        public int? tipofavorecidopefvalepedagio { get; set; }
        public string numerocartaopefvalepedagio { get; set; }
        public decimal? valorTarifaSaque { get; set; }
        /// <summary>
        /// Each fee has a unit value, a count and a total kept as separate fields; nothing here
        /// multiplies them.
        /// </summary>
        public int qtdTransacaoTarifaSaque { get; set; }
        public decimal? valorTotalTarifaSaque { get; set; }
        public decimal? valorTarifaTransferencia { get; set; }
        public int qtdTransacaoTarifaTransferencia { get; set; }
        public decimal? valorTotalTarifaTransferencia { get; set; }
        public int formaPagamentoValePedagio { get; set; }
        public string numeroTag { get; set; }
        public int? categoriaVeiculo { get; set; }
        public string caminhoValePedagio { get; set; }
        public long? sequenciaPEF { get; set; }
    }
}
