/*
 * Holds one row keyed by Grupo, Empresa, Sequencia and SequenciaRegistro. A row can reference up
 * to four documents, up to four amount and due-date sets, one other row by its full key, and bank
 * details. Every field outside the key is nullable or a string except CancelamentoEnviado, so a
 * row can leave any group unused. key() and keyToString() read the same four fields in the same
 * order.
 */
using System;
using System.Text;

namespace Model
{
    public class LoteExportacaoEdiRegistro : Model.Base.IModel
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public Int64 Sequencia { get; set; }
        public int SequenciaRegistro { get; set; }
        /// <summary>
        /// The first document reference has no suffix; the groups ending in 1, 2 and 3 repeat the
        /// same ten fields with the same types: type, grupo, empresa, filial, unidade, issuer code,
        /// emission date, differentiator, series and number.
        /// </summary>
        public int? TipoDocumento { get; set; }
        public int? GrupoDocumento { get; set; }
        public int? EmpresaDocumento { get; set; }
        public int? FilialDocumento { get; set; }
        public int? UnidadeDocumento { get; set; }
        public string CnpjCpfCodigoEmissorDocumento { get; set; }
        public DateTime? DtEmissaoDocumento { get; set; }
        public int? DiferenciadorNumeroDocumento { get; set; }
        public int? SerieDocumento { get; set; }
        public int? NumeroSequenciaDocumento { get; set; }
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
        /// <summary>
        /// Observacao is declared between document groups 1 and 2 but belongs to neither.
        /// </summary>
        public string Observacao { get; set; }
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
        public int? TipoDocumento3 { get; set; }
        public int? GrupoDocumento3 { get; set; }
        public int? EmpresaDocumento3 { get; set; }
        public int? FilialDocumento3 { get; set; }
        public int? UnidadeDocumento3 { get; set; }
        public string CnpjCpfCodigoEmissorDocumento3 { get; set; }
        public DateTime? DtEmissaoDocumento3 { get; set; }
        public int? DiferenciadorNumeroDocumento3 { get; set; }
        public int? SerieDocumento3 { get; set; }
        public int? NumeroSequenciaDocumento3 { get; set; }
        public int? CodigoProdutoDocumento { get; set; }
        public decimal? ValorReferencia { get; set; }
        public string FileLogic { get; set; }
        public string AconInvoiceNumber { get; set; }
        public string AconDebtorOrCreditorCode { get; set; }
        /// <summary>
        /// CancelamentoEnviado is the only non-nullable field outside the key, so it reads as zero
        /// on a row where nothing set it.
        /// </summary>
        public int CancelamentoEnviado { get; set; }
        public Int64? EdiExportacao { get; set; }
        public int? BancoDocumento { get; set; }
        public string AgenciaDocumento { get; set; }
        public string ContaDocumento { get; set; }
        /// <summary>
        /// The four NumeroSequenciaItem fields are independent nullable ints, with Item repeated
        /// one to four times in the name.
        /// </summary>
        public int? NumeroSequenciaItem { get; set; }
        public int? NumeroSequenciaItemItem { get; set; }
        public int? NumeroSequenciaItemItemItem { get; set; }
        public int? NumeroSequenciaItemItemItemItem { get; set; }
        public string SituacaoEnvio { get; set; }
        public string CnpjCpfCodigoPagador { get; set; }
        public string FileLogic2 { get; set; }
        public string ReferenciaBancaria { get; set; }
        /// <summary>
        /// These four fields have the same names and types as this class's key, including Int64 for
        /// the sequence, but they are nullable, so they can hold a complete
        /// LoteExportacaoEdiRegistro key or be left null.
        /// </summary>
        public int? GrupoCancelamento { get; set; }
        public int? EmpresaCancelamento { get; set; }
        public Int64? SequenciaCancelamento { get; set; }
        public int? SequenciaRegistroCancelamento { get; set; }
        /// <summary>
        /// Amount, due date and payer come in four sets: unsuffixed, 2, 3 and then 1, declared out
        /// of numeric order. The payer for the unsuffixed set is CnpjCpfCodigoPagador, declared
        /// earlier in the class.
        /// </summary>
        public decimal? Valor { get; set; }
        public DateTime? DtVencimento { get; set; }
        public decimal? Valor2 { get; set; }
        public DateTime? DtVencimento2 { get; set; }
        public string CnpjCpfCodigoPagador2 { get; set; }
        public decimal? Valor3 { get; set; }
        public DateTime? DtVencimento3 { get; set; }
        public string CnpjCpfCodigoPagador3 { get; set; }
        public decimal? Valor1 { get; set; }
        public DateTime? DtVencimento1 { get; set; }
        public string CnpjCpfCodigoPagador1 { get; set; }
        public int? IdTipoIntegracao { get; set; }
        public object[] key()
        {
            Object[] key = new Object[4];
            // Sequencia is boxed as a long at index 2 while the other three parts are boxed ints.
            key.SetValue(Grupo, 0);
            key.SetValue(Empresa, 1);
            key.SetValue(Sequencia, 2);
            key.SetValue(SequenciaRegistro, 3);
            return key;
        }
        public string keyToString()
        {
            StringBuilder s = new StringBuilder();
            // With 1, 2, 10 and 3 this gives "grupo 1 empresa 2 sequencia 10 sequenciaRegistro 3
            // "; only the last label uses an uppercase letter.
            s.AppendFormat("grupo {0} ", Grupo);
            s.AppendFormat("empresa {0} ", Empresa);
            s.AppendFormat("sequencia {0} ", Sequencia);
            s.AppendFormat("sequenciaRegistro {0} ", SequenciaRegistro);
            return s.ToString();
        }
    }
}
