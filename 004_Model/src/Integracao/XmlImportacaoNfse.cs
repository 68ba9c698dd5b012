using System;
using System.Text;

namespace Model.Integracao
{
    /// <summary>
    /// Service invoice XML queued for import; id comes from integracao.xmlimportacaonfse_seq.
    /// </summary>
    public class XmlImportacaoNfse : Model.Base.IModel
    {
        public long id { get; set; }
        public string conteudoXml { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);
            return s.ToString();
        }

        /// <summary>
        /// Key order: id.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
