using System;
using System.Collections.Generic;
using Model.Base;
using Model.Enums;

namespace Model.EdiImportacao
{
    /// <summary>
    /// Result of importing one file: its situation and error, the documents it produced, the stored
    /// copy of the file and the grupo/empresa/filial/unidade it belongs to when the importer knows
    /// them.
    /// </summary>
    public class RetornoProcessamentoArquivo
    {
        public RetornoProcessamentoArquivo()
        {
            documento = new List<Documento>();
            dtImportacao = DateTime.Now;
        }

        public SituacaoArquivo situacaoArquivo { get; set; }
        public string erroImportacao { get; set; }
        public string identificadorIntercambio { get; set; }
        public DateTime dtImportacao { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public long? idArquivoBinario { get; set; }
        public List<Documento> documento { get; set; }
    }
}
