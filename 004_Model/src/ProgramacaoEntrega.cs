using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Delivery schedule; its rows are written by the schedule import functions.
    /// </summary>
    public class ProgramacaoEntrega : Model.Base.IModel
    {
        public long id { get; set; }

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
