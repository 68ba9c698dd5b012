/*
 * Unit identified by four ints, grupo, empresa, filial_id and codigo, in that order in both
 * keyToString and key.
 */
using System;
using System.Text;

namespace Model
{
    public class Unidade : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial_id { get; set; }
        public int codigo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Filial {0}, ", filial_id);
            s.AppendFormat("Codigo {0}, ", codigo);

            return s.ToString();
        }

        public object[] key()
        {
            // Positions matter: grupo 1, empresa 2, filial 3, codigo 4 gives {1, 2, 3, 4} and the
            // text "Grupo 1, Empresa 2, Filial 3, Codigo 4, ".
            Object[] key = new Object[4];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(filial_id, 2);
            key.SetValue(codigo, 3);
            return key;
        }
    }
}
