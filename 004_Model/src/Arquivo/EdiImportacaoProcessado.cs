/*
 * Stores the outcome of one run of an EDI import schedule. Its grupo, empresa, filial, unidade,
 * dtImportacao, erroImportacao, situacao and idArquivoBinario_id correspond to the fields of
 * RetornoProcessamentoArquivo. The documents the run produced are separate
 * EdiImportacaoProcessadoDocumento rows.
 */
using System;
using System.Text;
using Model.Enums;

namespace Model.Arquivo
{
    /// <summary>
    /// Outcome of one run of a scheduled EDI import: the file read, its stored copy and the result.
    /// </summary>
    public class EdiImportacaoProcessado : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// These are nullable like RetornoProcessamentoArquivo's own fields, which stay null when
        /// the importer cannot tell which unit a file belongs to.
        /// </summary>
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public string cnpjCpfCodigo { get; set; }
        /// <summary>
        /// The types follow the parents: EdiImportacao.id is a long and EdiImportacaoHorario.id is
        /// an int.
        /// </summary>
        public long idEdiImportacao { get; set; }
        public int idEdiImportacaoHorario { get; set; }
        public long ediTipo { get; set; }
        public int usuarioImportacao { get; set; }
        public DateTime dtImportacao { get; set; }
        public DateTime dtinc { get; set; }
        public int excluido { get; set; }
        public string nomeArquivo { get; set; }
        public string identificadorArquivo { get; set; }
        public SituacaoArquivo situacao { get; set; }
        public string erroImportacao { get; set; }
        /// <summary>
        /// This stays null when no stored copy of the file is kept.
        /// </summary>
        public long? idArquivoBinario_id { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
