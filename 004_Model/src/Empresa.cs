/*
 * Company record of a group, keyed by grupo_id and codigo. keyToString formats that key for
 * messages, e.g. grupo_id 1 and codigo 5 give "Grupo 1, Codigo 5, ", and key() returns the same
 * pair as an array.
 */
using System;
using System.Text;

namespace Model
{
    public class Empresa : Model.Base.IModel
    {
        public int grupo_id { get; set; }
        public int codigo { get; set; }
        public String cnpj { get; set; }
        public int ativoInativo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo_id);
            s.AppendFormat("Codigo {0}, ", codigo);

            return s.ToString();
        }

        /// <summary>
        /// Callers read the array by position: index 0 is grupo_id and index 1 is codigo.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[2];
            key.SetValue(grupo_id, 0);
            key.SetValue(codigo, 1);
            return key;
        }
    }
}
