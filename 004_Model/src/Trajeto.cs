/*
 * Route row whose identity is the triple grupo_id, empresa, codigo. keyToString and key list those
 * three in the same order, while status, inactivation date and cost centre stay outside the key.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Route of a grupo/empresa, with its cost centre.
    /// </summary>
    public class Trajeto : Model.Base.IModel
    {
        public int grupo_id { get; set; }
        public int empresa { get; set; }
        public int codigo { get; set; }
        public int ativoInativo { get; set; }
        /// <summary>
        /// dtinativo and centroCusto are nullable, so a route may carry neither, and neither
        /// affects the key.
        /// </summary>
        public DateTime? dtinativo { get; set; }
        public int? centroCusto { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo_id {0}, ", grupo_id);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Codigo {0}, ", codigo);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo_id, empresa, codigo.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo_id, 0);
            key.SetValue(empresa, 1);
            key.SetValue(codigo, 2);
            return key;
        }
    }
}
