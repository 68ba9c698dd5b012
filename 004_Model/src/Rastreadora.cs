using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Vehicle tracker company; its id is the idrastreadora of the tracker settings.
    /// </summary>
    public class Rastreadora : Model.Base.IModel
    {
        public int id { get; set; }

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
