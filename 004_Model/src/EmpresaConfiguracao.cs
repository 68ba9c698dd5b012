using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Settings of a company; checarDuplicidadeNotaFiscalEntrada says how a simple pre-invoice is checked
    /// against the entry invoices (2: supplier, number and date; 3: supplier and number; other: not).
    /// </summary>
    public class EmpresaConfiguracao : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa_id { get; set; }
        public int checarDuplicidadeNotaFiscalEntrada { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa_id {0}, ", empresa_id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa_id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[2];
            key.SetValue(grupo, 0);
            key.SetValue(empresa_id, 1);
            return key;
        }
    }
}
