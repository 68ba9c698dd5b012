/*
 * Toll value row identified by its own id, with idpRacaPedagio_id naming the plaza it belongs to.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Toll value of a toll plaza (idpRacaPedagio_id).
    /// </summary>
    public class PracaPedagioValor : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// Not part of key, so two values of the same plaza differ only by id; typed long like
        /// PracaPedagio.id.
        /// </summary>
        public long idpRacaPedagio_id { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }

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
