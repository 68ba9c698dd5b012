using System;

namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of ixlanor.fnc_documento_notafiscal_processar_comprovantedigital: one row per invoice of
    /// the document, with the proof-of-delivery date it now has.
    /// </summary>
    public class DocumentoNotaFiscalProcessarComprovanteDigital
    {
        public int sequenciaNotaFiscal { get; set; }
        public int numeroNotaFiscal { get; set; }
        public DateTime? dtComprovanteDigital { get; set; }
    }
}
