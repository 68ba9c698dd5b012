/*
 * Row of a batch register, a flat property bag with no logic. Grupo, Empresa and Sequencia name
 * the batch, SequenciaRegistro names the row inside it, and the Documento fields identify the
 * exported document. The groups with suffixes 1 and 2 repeat that identity for two related
 * documents and add the issuer's CNPJ/CPF or code; only group 1 adds an item number. Most fields
 * are nullable, so a row can leave the parts it does not use empty.
 */
using System;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// The record of an exported document in a batch (loteexportacaoedi_registro): the batch key,
    /// the document and its related documents 1 and 2, and the ACON references.
    /// </summary>
    public class RegistroEdi
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        /// <summary>
        /// Sequencia is a long? while SequenciaRegistro is an int?, so any mapping must keep these
        /// two widths apart.
        /// </summary>
        public long? Sequencia { get; set; }
        public int? SequenciaRegistro { get; set; }
        public int? TipoDocumento { get; set; }
        /// <summary>
        /// Group, company, branch, unit, issue date, differentiator, series and number together
        /// name one document. The same pattern repeats below with suffixes 1 and 2.
        /// </summary>
        public int? GrupoDocumento { get; set; }
        public int? EmpresaDocumento { get; set; }
        public int? FilialDocumento { get; set; }
        public int? UnidadeDocumento { get; set; }
        public DateTime? DataEmissao { get; set; }
        public int? DiferenciadorNumeroDocumento { get; set; }
        public int? SerieDocumento { get; set; }
        public int? NumeroSequenciaDocumento { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// ValorReferencia is a decimal?, so amounts keep exact decimal digits and null stands for
        /// an empty value.
        /// </summary>
        public decimal? ValorReferencia { get; set; }
        public string SituacaoEnvio { get; set; }
        /// <summary>
        /// 1 for a cancellation record, 2 for an issue.
        /// </summary>
        public int? CancelamentoEnviado { get; set; }
        public int? IdTipoIntegracao { get; set; }
        public int? EdiExportacao { get; set; }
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
        /// These four fields are plain strings with no format enforced here.
        /// </summary>
        public string FileLogic { get; set; }
        public string AconInvoiceNumber { get; set; }
        public string AconDebtorOrCreditorCode { get; set; }
        public string CnpjCpfCodigoPagador { get; set; }
    }
}
