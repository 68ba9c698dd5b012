/*
 * Holds one row mapping a branch, given by grupo, empresa and filial, to its external code, with
 * id alone as its key.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// External code of a branch under one tyre integration configuration (filial_integracaopneu).
    /// </summary>
    public class Filial_IntegracaoPneu : Model.Base.IModel
    {
        public int id { get; set; }
        public int idintegpneucfg { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public string codigoexterno { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            // For id 7 this yields "Id 7, ".
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            // The key holds id boxed as an int, unlike the long keys of the export models.
            key.SetValue(id, 0);
            return key;
        }
    }
}
