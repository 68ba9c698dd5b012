using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Product of a grupo/empresa, with the fuel type it stands for.
    /// </summary>
    public class Produto : Model.Base.IModel
    {
        public int grupo { get; set; }
        public short empresa { get; set; }
        public string codigo { get; set; }
        public string codigoCombustivelCtf { get; set; }
        public short tipoCombustivel { get; set; }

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
