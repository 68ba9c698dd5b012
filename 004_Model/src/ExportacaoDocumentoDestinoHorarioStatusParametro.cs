using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// A parameter value a slot was generated with, kept so the slot can be regenerated alike.
    /// </summary>
    public class ExportacaoDocumentoDestinoHorarioStatusParametro : Model.Base.IModel
    {
        public long id { get; set; }
        public long idExPortdoCDeSthorStat_id { get; set; }
        public String nome { get; set; }
        public String valor { get; set; }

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
