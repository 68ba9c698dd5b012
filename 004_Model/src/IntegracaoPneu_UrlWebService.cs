/*
 * Entity holding two web-service addresses of one tyre integrator (idintegracaopneu), urlproducao
 * and urlhomologacao, with a creation date and an optional alteration date; keyed only by id.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Production and test URLs of a tyre integrator (integracaopneu_urlwebservice).
    /// </summary>
    public class IntegracaoPneu_UrlWebService : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegracaopneu { get; set; }
        /// <summary>
        /// Both addresses are plain strings with no format check, and this type does not choose
        /// between them.
        /// </summary>
        public string urlproducao { get; set; }
        public string urlhomologacao { get; set; }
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
