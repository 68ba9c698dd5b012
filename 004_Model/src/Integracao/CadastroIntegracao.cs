using System;
using System.Text;

namespace Model.Integracao
{
    /// <summary>
    /// Integration registration; ativoInativo 2 with a future dtinativo still counts as active.
    /// </summary>
    public class CadastroIntegracao : Model.Base.IModel
    {
        public long id { get; set; }
        public int ativoInativo { get; set; }
        public DateTime? dtinativo { get; set; }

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
