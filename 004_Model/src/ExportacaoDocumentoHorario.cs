using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// A schedule of a document export; dtUltimaGeracao is the last slot it was run for.
    /// </summary>
    public class ExportacaoDocumentoHorario : Model.Base.IModel
    {
        public long id { get; set; }
        public long idExportacaoDocumento_id { get; set; }
        public DateTime? dtUltimaGeracao { get; set; }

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
