/*
 * Toll plaza row keyed by id alone, holding its PracaPedagioValor rows in a collection that the
 * constructor creates empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model
{
    /// <summary>
    /// Toll plaza; its values come in pRacaPedagioValor_idpRacaPedagio.
    /// </summary>
    public class PracaPedagio : Model.Base.IModel
    {
        /// <summary>
        /// Creating the list here means a new plaza can have values added at once, and the list is
        /// never null unless a caller assigns null.
        /// </summary>
        public PracaPedagio()
        {
            this.pRacaPedagioValor_idpRacaPedagio = new List<PracaPedagioValor>();
        }

        public long id { get; set; }
        public int ativoInativo { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        public DateTime? dtinativo { get; set; }
        /// <summary>
        /// Declared virtual, so a subclass can override the getter and setter.
        /// </summary>
        public virtual ICollection<PracaPedagioValor> pRacaPedagioValor_idpRacaPedagio { get; set; }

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
