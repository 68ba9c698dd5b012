/*
 * Maps one detail row of the voucher query as flat properties, with no logic of its own.
 */
using System;

namespace Model.FuncaoSchema
{
    /// <summary>
    /// Result of fnc_integracaokn_query_glvoucher_interface: one row per voucher detail line of a
    /// document, with the document header repeated; "*" marks a value missing at the source.
    /// </summary>
    public class IntegracaoKNQueryGLVoucherInterface
    {
        public string PK_Documento { get; set; }
        public string IndicadorEmissaoCancelado { get; set; }
        /// <summary>
        /// The document key parts are nullable and map to null when absent, while VoucherDate,
        /// QtdRegDetalhamento and the amounts are value types that hold DateTime.MinValue or 0 if
        /// never set.
        /// </summary>
        public int? GrupoDocumento { get; set; }
        public int? EmpresaDocumento { get; set; }
        public int? FilialDocumento { get; set; }
        public int? UnidadeDocumento { get; set; }
        public int? DiferenciadorNumeroDocumento { get; set; }
        public int? SerieDocumento { get; set; }
        public int? NumeroDocumento { get; set; }
        public string CnpjCpfCodigoFornecedor { get; set; }
        public string CompanyCode { get; set; }
        public DateTime VoucherDate { get; set; }
        public string Description { get; set; }
        public int QtdRegDetalhamento { get; set; }
        /// <summary>
        /// TotalDebitLCAmount is the header total and so is equal across a document's rows, whereas
        /// LCAmount below is the amount of this row alone.
        /// </summary>
        public decimal TotalDebitLCAmount { get; set; }
        public string TipoDetail { get; set; }
        public string JobFileNO { get; set; }
        public string ChargeCategory { get; set; }
        public string FSLCreditor { get; set; }
        public string GlAccountCode { get; set; }
        /// <summary>
        /// DebitCreditAmountType is plain text, so its codes come from the function and no enum
        /// here limits them.
        /// </summary>
        public string DebitCreditAmountType { get; set; }
        public decimal LCAmount { get; set; }
        public string GlParticular1 { get; set; }
    }
}
