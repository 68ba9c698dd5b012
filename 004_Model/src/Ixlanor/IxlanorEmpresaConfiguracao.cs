using System;
using System.Text;

namespace Model.Ixlanor
{
    /// <summary>
    /// API access tokens of a company (ixlanor.ixlanorempresaconfiguracao); empresa_id is the id of
    /// the configuration row.
    /// </summary>
    public class IxlanorEmpresaConfiguracao : Model.Base.IModel
    {
        public long empresa_id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string tokenAcessoServico { get; set; }
        public string tokenAcessoUpDocs { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", empresa_id);
            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(empresa_id, 0);
            return key;
        }
    }
}
