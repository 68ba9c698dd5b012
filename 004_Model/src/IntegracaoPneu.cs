using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre integrator (integracaopneu): the outside system a tyre configuration talks to.
    /// </summary>
    public class IntegracaoPneu : Model.Base.IModel
    {
        public int id { get; set; }
        public string descricao { get; set; }
        public int ativoinativo { get; set; }
        public string tokenintegrador { get; set; }
        public string idintegrador { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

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
