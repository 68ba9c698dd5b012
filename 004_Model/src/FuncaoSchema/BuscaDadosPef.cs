/*
 * Carries the defaults read for a freight payment in groups for the advance, the balance and the
 * toll voucher, followed by the withdrawal and transfer fees; every property is nullable, so a
 * column the function leaves empty maps to null rather than to zero.
 */
namespace Model.FuncaoSchema
{
    /// <summary>
    /// Result of the function that reads the payment data for an electronic freight payment.
    /// </summary>
    public class BuscaDadosPef
    {
        public int? codigoadministradorapef { get; set; }
        public string cnpjcpfcodigoadministradorapefpadrao { get; set; }
        public int? formapagamentopefpadrao { get; set; }
        public int? tipocontabancaria { get; set; }
        public int? bancodeposito { get; set; }
        public string agenciadeposito { get; set; }
        public string contadeposito { get; set; }
        public string NumeroCartaoAdiantamento { get; set; }
        public int? CodInternoTipoFavorecidoAdiantamento { get; set; }
        public int? CodInternoTipoFavorecidoSaldo { get; set; }
        /// <summary>
        /// The saldo fields repeat the advance fields for the balance payment: form, account type,
        /// bank, agency, account and card.
        /// </summary>
        public int? formapagamentopefsaldopadrao { get; set; }
        public int? tipoContaBancariaSaldo { get; set; }
        public int? bancodepositosaldo { get; set; }
        public string agenciadepositosaldo { get; set; }
        public string contadepositosaldo { get; set; }
        public string numeroCartaoSaldo { get; set; }
        public int? solucaovalepedagiopef { get; set; }
        public int? tipofavorecidopefvalepedagio { get; set; }
        public string numerocartaopefvalepedagio { get; set; }
        public decimal? valorTarifaSaque { get; set; }
        public int? qtdPadraoTransferencia { get; set; }
        public decimal? valorTarifaTransferencia { get; set; }
        /// <summary>
        /// The class only carries this total; it does not derive it from the transfer count and fee
        /// above.
        /// </summary>
        public decimal? valorTotalTarifatransferencia { get; set; }
    }
}
