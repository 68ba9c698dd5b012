/*
 * Stores one timestamped message for a queued export, linked by idExportacaoArquivo_id. Only id is
 * used as the key.
 */
using Model.Base;
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// A message recorded while a queued export is delivered (arquivo.exportacaoarquivolog).
    /// </summary>
    public class ExportacaoArquivoLog : IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This refers to the export whose files
        /// ExportacaoArquivoArquivoBinario.idExportacaoArquivo also points to.
        /// </summary>
        public long idExportacaoArquivo_id { get; set; }
        public DateTime dtInc { get; set; }
        public string mensagem { get; set; }

        public string keyToString()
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
