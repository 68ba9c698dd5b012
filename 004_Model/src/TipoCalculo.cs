/*
 * Lookup row keyed by the int codigo alone; keyToString gives "Codigo 5, " for codigo 5, and key
 * gives a one-element array holding 5.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Calculation type.
    /// </summary>
    public class TipoCalculo : Model.Base.IModel
    {
        public int codigo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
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
