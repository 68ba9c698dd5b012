/*
 * Describes one schedule of an EDI import. It links to its EdiImportacao through
 * idEdiImportacao_id and to its parameters through a collection. Only id is used as the key.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// EDI import schedule; its parameters come in ediImportacaoHorarioParametro_idImportacaoHorario.
    /// </summary>
    public class EdiImportacaoHorario : Model.Base.IModel
    {
        public EdiImportacaoHorario()
        {
            // The collection starts empty rather than null, so callers can add or enumerate
            // parameters on a new instance without a null check.
            this.ediImportacaoHorarioParametro_idImportacaoHorario = new List<EdiImportacaoHorarioParametro>();
        }

        public int id { get; set; }
        /// <summary>
        /// This is a long, matching EdiImportacao.id, while this class's own id is an int.
        /// </summary>
        public long idEdiImportacao_id { get; set; }
        public int ativo { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public DateTime? dtUltimaGeracao { get; set; }
        /// <summary>
        /// Points to the same row as idEdiImportacao_id. It is declared virtual, so a data layer
        /// can override it.
        /// </summary>
        public virtual EdiImportacao ediImportacao_idEdiImportacao { get; set; }
        public virtual ICollection<EdiImportacaoHorarioParametro> ediImportacaoHorarioParametro_idImportacaoHorario { get; set; }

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
