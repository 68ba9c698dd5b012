using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Registered person or company (customer, supplier, driver) by its CNPJ/CPF or code.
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
