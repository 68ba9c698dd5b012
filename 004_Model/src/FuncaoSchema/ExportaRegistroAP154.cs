using System;

namespace Model.FuncaoSchema
{
    /// <summary>
    /// Result of fnc_exporta_registro_ap_154: one row per invoice line of a payable document, with
    /// the header, its related documents (1 and 2) and the document total repeated on each line.
    /// </summary>
    public class ExportaRegistroAP154
    {
        public string Pk_Documento { get; set; }
        public int? TipoDocumento { get; set; }
        public int? GrupoDocumento { get; set; }
        public int? EmpresaDocumento { get; set; }
        public int? FilialDocumento { get; set; }
        public int? UnidadeDocumento { get; set; }
        public int? DiferenciadorNumeroDocumento { get; set; }
        public int? SerieDocumento { get; set; }
        public int? NumeroSequenciaDocumento { get; set; }
        public string CnpjCpfCodigoDocumento { get; set; }
        public int? TipoDocumento1 { get; set; }
        public int? GrupoDocumento1 { get; set; }
        public int? EmpresaDocumento1 { get; set; }
        public int? FilialDocumento1 { get; set; }
        public int? UnidadeDocumento1 { get; set; }
        public string CnpjCpfCodigoEmissorDocumento1 { get; set; }
        public DateTime? DtEmissaoDocumento1 { get; set; }
        public int? DiferenciadorNumeroDocumento1 { get; set; }
        public int? SerieDocumento1 { get; set; }
        public int? NumeroSequenciaDocumento1 { get; set; }
        public int? NumeroSequenciaItem1 { get; set; }
        public int? TipoDocumento2 { get; set; }
        public int? GrupoDocumento2 { get; set; }
        public int? EmpresaDocumento2 { get; set; }
        public int? FilialDocumento2 { get; set; }
        public int? UnidadeDocumento2 { get; set; }
        public string CnpjCpfCodigoEmissorDocumento2 { get; set; }
        public DateTime? DtEmissaoDocumento2 { get; set; }
        public int? DiferenciadorNumeroDocumento2 { get; set; }
        public int? SerieDocumento2 { get; set; }
        public int? NumeroSequenciaDocumento2 { get; set; }
        /// <summary>
        /// ACON company code without the country prefix, e.g. "01" (BR01).
        /// </summary>
        public string CompanyCodeXml { get; set; }
        public string AccountCode { get; set; }
        public string ItemNo { get; set; }
        /// <summary>
        /// Issue date as text, yyyy-MM-dd.
        /// </summary>
        public string ItemDateXml { get; set; }
        public string ItemType { get; set; }
        public string ItemCurrencyCode { get; set; }
        /// <summary>
        /// Amounts as text with a dot, e.g. "150.00".
        /// </summary>
        public string LCYAmount { get; set; }
        public string LCYAmountTot { get; set; }
        public string Reference { get; set; }
        public string ChargeCode { get; set; }
        public string FileNo { get; set; }
        public string TrafficReference { get; set; }
        public string MensagemComplemento { get; set; }
        public bool PossuiLoteAccrual { get; set; }
    }
}
