using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Named parameter of a document export schedule; ordem gives the order in which the values
    /// are passed to the generator.
    /// </summary>
    public class ExportacaoDocumentoHorarioParametro : Model.Base.IModel
    {
        public long id { get; set; }
        public long idExportacaoDocumentoHorario_id { get; set; }
        public int ordem { get; set; }
        public String nome { get; set; }
        public String valor { get; set; }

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
