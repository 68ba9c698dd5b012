using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Automatic EDI generation of a grupo/empresa; its runs are the EdiAutomaticoLog rows.
    /// </summary>
    public class EdiAutomatico : Model.Base.IModel
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int sequencia { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", grupo);
            s.AppendFormat("Empresa {0}, ", empresa);
            s.AppendFormat("Sequencia {0}, ", sequencia);
            return s.ToString();
        }

        /// <summary>
        /// Key order: grupo, empresa, sequencia.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[3];
            key.SetValue(grupo, 0);
            key.SetValue(empresa, 1);
            key.SetValue(sequencia, 2);
            return key;
        }
    }
}
