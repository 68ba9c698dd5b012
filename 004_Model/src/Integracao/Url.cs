using System;
using System.Text;

namespace Model.Integracao
{
    /// <summary>
    /// Address of the web service of an integration registration (idCadastroIntegracao_id).
    /// </summary>
    public class Url : Model.Base.IModel
    {
        public long id { get; set; }
        public long idCadastroIntegracao_id { get; set; }
        public string url { get; set; }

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
