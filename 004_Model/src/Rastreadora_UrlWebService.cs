/*
 * Row of web service addresses for one tracker, keyed by its own id, with production and
 * homologation URLs plus an alternative of each.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Web service URLs of a tracker (rastreadora_urlwebservice).
    /// </summary>
    public class Rastreadora_UrlWebService : Model.Base.IModel
    {
        public int id { get; set; }
        public int idrastreadora { get; set; }
        /// <summary>
        /// Plain strings with no checks; choosing between production and homologation, or falling
        /// back to an alternative, is left to callers.
        /// </summary>
        public string urlproducao { get; set; }
        public string urlhomologacao { get; set; }
        public string urlproducaoalternativa { get; set; }
        public string urlhomologacaoalternativa { get; set; }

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
