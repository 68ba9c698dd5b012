using System;
using System.Text;

namespace Model.Integracao
{
    /// <summary>
    /// Invoice already downloaded, identified by its access key.
    /// </summary>
    public class NotaFiscalBaixada : Model.Base.IModel
    {
        public string chaveAcesso { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("ChaveAcesso {0}, ", chaveAcesso);
            return s.ToString();
        }

        /// <summary>
        /// Key order: chaveAcesso.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(chaveAcesso, 0);
            return key;
        }
    }
}
