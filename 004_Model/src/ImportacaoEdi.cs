using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// EDI import definition of a grupo/empresa; codigoEdiTipo is its EdiTipo, which picks the import
    /// function.
    /// </summary>
    public class ImportacaoEdi : Model.Base.IModel
    {
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigoEdiTipo { get; set; }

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
