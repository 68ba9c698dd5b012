/*
 * Holds one slot's outcome as a flat row of properties and implements the base model interface
 * through key() and keyToString(), both of which use id alone as the identity.
 */
using System;
using System.Text;
using Model.Enums.ExportacaoDocumento;

namespace Model
{
    /// <summary>
    /// Outcome of one schedule slot (dtHoraExecucao) for one destination: the file made, the EDI
    /// lot, the queued delivery, and whether it waits for regeneration (regerar 1).
    /// </summary>
    public class ExportacaoDocumentoDestinoHorarioStatus : Model.Base.IModel
    {
        public long id { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public DateTime dtHoraExecucao { get; set; }
        public DateTime? dtHoraExecucaoRegeracao { get; set; }
        public long idExportacaoDocumentoDestino_id { get; set; }
        public long idExportacaoDocumentoHorario_id { get; set; }
        /// <summary>
        /// Nullable, like the report, upload and EDI lot links below, so a row can be held without
        /// them; only the destination and schedule links are required values.
        /// </summary>
        public long? idExportacaoArquivo_id { get; set; }
        public String nomeArquivo { get; set; }
        public long? idRelatorio { get; set; }
        public long? idRelatorioUpload { get; set; }
        public String urlLatromi { get; set; }
        public int? grupoLoteExportacaoEDI { get; set; }
        public int? empresaLoteExportacaoEDI { get; set; }
        public long? idLoteExportacaoEDI { get; set; }
        public SituacaoArquivoExportacao situacaoArquivo { get; set; }
        public String mensagemErro { get; set; }
        public int regerar { get; set; }
        public int visualizado { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // For id 42 the result is "Id 42, ", with the trailing comma and space.
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            // The single slot holds id boxed as a long, so any key comparison sees a long, not an
            // int.
            key.SetValue(id, 0);
            return key;
        }
    }
}
