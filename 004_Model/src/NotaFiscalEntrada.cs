using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Entry invoice of a supplier (fornecedor) in a grupo/empresa.
    /// </summary>
    public class NotaFiscalEntrada : Model.Base.IModel
    {
        public int id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string fornecedor { get; set; }
        public int numero { get; set; }
        public DateTime? dtEmissao { get; set; }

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
