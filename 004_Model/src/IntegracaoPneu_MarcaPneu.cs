using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre brand as known by the tyre integrator (integracaopneu_marcapneu).
    /// </summary>
    public class IntegracaoPneu_MarcaPneu : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegpneucfg { get; set; }
        public string codigoexterno { get; set; }
        public string descricao { get; set; }
        public DateTime dtinc { get; set; }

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
