/*
 * Represents one file of a queued export. The file is taken either from a stored ArquivoBinario or
 * from its own conteudoArquivo. It carries its own sending situation and send date, and is keyed
 * only by id.
 */
using Model.Base;
using Model.Enums;
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// A file of a queued export (arquivo.exportacaoarquivoarquivobinario): either a stored
    /// ArquivoBinario (idArquivoBinario) or its own content.
    /// </summary>
    public class ExportacaoArquivoArquivoBinario : IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This refers to the queued export that owns the file; the log and parameter rows point to
        /// that same export.
        /// </summary>
        public long idExportacaoArquivo { get; set; }
        /// <summary>
        /// This is null when the file's data is carried in conteudoArquivo rather than in a stored
        /// file.
        /// </summary>
        public long? idArquivoBinario { get; set; }
        public DateTime dtInc { get; set; }
        /// <summary>
        /// This is nullable, unlike dtInc, which is always set.
        /// </summary>
        public DateTime? dtEnvio { get; set; }
        public SituacaoExportacaoArquivo situacao { get; set; }
        public TipoArmazenamento? tipoArmazenamento { get; set; }
        public TipoArquivo? tipoArquivo { get; set; }
        public string nomeArquivo { get; set; }
        public string extensao { get; set; }
        public byte[] conteudoArquivo { get; set; }
        public long? tamanho { get; set; }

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
