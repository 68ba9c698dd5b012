using System.Collections.Generic;

namespace Model.RPT
{
    /// <summary>
    /// Result of a print request: its state and message, and one entry per report.
    /// </summary>
    public class RetornoImpressao
    {
        public SituacaoProcessamento situacaoProcessamentoDocumentos { get; set; }
        public string mensagemResposta { get; set; }
        public List<RetornoImpressaoDocumento> retornoImpressaoDocumento { get; set; } = new List<RetornoImpressaoDocumento>();
    }
}
