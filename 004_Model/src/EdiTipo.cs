using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// EDI type of a grupo/empresa; tipo (IIBE, CNAB, TARIF, VINNF or another) picks the import function.
    /// </summary>
    public class EdiTipo : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigo { get; set; }
        public string tipo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Codigo {0}, ", codigo);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, codigo.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(codigo, 2);
            return key;
        }
    }
}
