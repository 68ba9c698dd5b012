/*
 * Holds one name/value pair of an EDI import schedule. It links back to the schedule both by id
 * and by navigation property.
 */
using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// Named parameter of an EDI import schedule (arquivo.ediimportacao_horario_parametro).
    /// </summary>
    public class EdiImportacaoHorarioParametro : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This is an int because EdiImportacaoHorario.id is an int, even though this row's own id
        /// is a long.
        /// </summary>
        public int idImportacaoHorario_id { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }
        public int? tipoParametro { get; set; }
        /// <summary>
        /// Points to the same schedule as idImportacaoHorario_id.
        /// </summary>
        public virtual EdiImportacaoHorario idImportacaoHorario { get; set; }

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
