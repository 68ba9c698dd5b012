/*
 * Represents one queued occurrence e-mail as a flat row: the occurrence and the grupo/empresa it
 * belongs to, a set of nullable fields naming the source document, another set naming its
 * manifest, the addresses, subject and body, two integer switches, and the outcome as the
 * SituacaoEmailOcorrenciaFilaEmail enum from Model.Enums. Identity is the long id alone;
 * keyToString and key ignore every other field.
 */
using System;
using System.Text;
using Model.Enums;

namespace Model
{
    /// <summary>
    /// An occurrence e-mail waiting to be built: the occurrence, the document (and manifest) it
    /// happened to, the addresses and texts, and what became of it (situacaoEmail, logEnvio, and
    /// the queued export idExportacaoArquivo).
    /// </summary>
    public class OcorrenciaFilaEmail : Model.Base.IModel
    {
        public long id { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int ocorrencia { get; set; }
        /// <summary>
        /// Not nullable, unlike the other source-document fields, so the type holds a value (0 by
        /// default) even when the rest of those fields are null.
        /// </summary>
        public int tipoDocumentoOrigem { get; set; }
        public int? grupoDocumentoOrigem { get; set; }
        public int? empresaDocumentoOrigem { get; set; }
        public int? filialDocumentoOrigem { get; set; }
        public int? unidadeDocumentoOrigem { get; set; }
        public String cnpjCpfCodigoEmissorDocumentoOrigem { get; set; }
        public DateTime? dtEmissaoDocumentoOrigem { get; set; }
        public int? diferenciadorNumeroDocumentoOrigem { get; set; }
        public int? serieDocumentoOrigem { get; set; }
        public int? numeroSequenciaDocumentoOrigem { get; set; }
        public int? filialDigitadoDocumentoOrigem { get; set; }
        public int? unidadeDigitadoDocumentoOrigem { get; set; }
        public int? sequenciaDocumentoOrigem { get; set; }
        public int? numeroNotaFiscalDocumentoOrigem { get; set; }
        /// <summary>
        /// The manifest fields are nullable and independent of the document fields, so a row can
        /// name a document without naming a manifest.
        /// </summary>
        public int? grupoManifesto { get; set; }
        public int? empresaManifesto { get; set; }
        public int? filialManifesto { get; set; }
        public int? unidadeManifesto { get; set; }
        public int? diferenciadorNumeroManifesto { get; set; }
        public int? serieManifesto { get; set; }
        public int? numeroSequenciaManifesto { get; set; }
        public String emailDestinatario { get; set; }
        public String emailRetorno { get; set; }
        public String emailCopia { get; set; }
        public String emailCopiaoculta { get; set; }
        public String emailAssunto { get; set; }
        public String emailConteudo { get; set; }
        /// <summary>
        /// enviarcomprovante and compactararquivo are plain ints; their values are not interpreted
        /// in this class.
        /// </summary>
        public int enviarcomprovante { get; set; }
        public int compactararquivo { get; set; }
        public SituacaoEmailOcorrenciaFilaEmail situacaoEmail { get; set; }
        public String logEnvio { get; set; }
        /// <summary>
        /// Nullable long; null means no export id is set.
        /// </summary>
        public long? idExportacaoArquivo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
