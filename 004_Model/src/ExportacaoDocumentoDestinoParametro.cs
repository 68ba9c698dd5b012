using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// A parameter a web-service destination sends with the file; the value may hold the same
    /// markers as the file name.
    /// </summary>
    public class ExportacaoDocumentoDestinoParametro : Model.Base.IModel
    {
        public long id { get; set; }
        public long idExportacaoDocumentoDestino_id { get; set; }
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
