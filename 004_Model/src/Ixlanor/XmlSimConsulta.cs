using System;
using System.Text;

namespace Model.Ixlanor
{
    /// <summary>
    /// A consultation kept by its parse and parameters (ixlanor.xmlsimconsulta); id is an identity.
    /// </summary>
    public class XmlSimConsulta : Model.Base.IModel
    {
        public long id { get; set; }
        public string parse { get; set; }
        public string parametros { get; set; }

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
