/*
 * Holds a tyre brand keyed by the string codigo, along with an active flag, an inactivation date
 * and the insert and change dates.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Tyre brand (marcapneu).
    /// </summary>
    public class MarcaPneu : Model.Base.IModel
    {
        public string codigo { get; set; }
        public string descricao { get; set; }
        public int ativoinativo { get; set; }
        /// <summary>
        /// Null while the brand has no inactivation date.
        /// </summary>
        public DateTime? dtinativo { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // A null codigo prints as "Codigo , " and also leaves a null in the key array.
            s.AppendFormat("Codigo {0}, ", codigo);
            return s.ToString();
        }

        /// <summary>
        /// Key order: codigo.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(codigo, 0);
            return key;
        }
    }
}
