using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Registered person or company, keyed by its CNPJ, CPF or code (public.cadastro).
    /// </summary>
    public class Cadastro : Model.Base.IModel
    {
        public string codigo { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Codigo {0}, ", codigo);
            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(codigo, 0);
            return key;
        }
    }
}
