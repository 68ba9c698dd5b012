/*
 * Stores one name/value pair for a queued export. Only id is used as the key.
 */
using Model.Base;
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// A name and value the delivery of a queued export needs (arquivo.exportacaoarquivoparametro).
    /// </summary>
    public class ExportacaoArquivoParametro : IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This refers to the same export as ExportacaoArquivoArquivoBinario.idExportacaoArquivo.
        /// </summary>
        public long idExportacaoArquivo_Id { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }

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
