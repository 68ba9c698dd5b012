using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// External storage that stored files can be moved to (arquivo.configuracaoarmazenamento);
    /// configuracaovalidada tells whether it was checked and iddiretorioprincipal is its main folder there.
    /// </summary>
    public class ConfiguracaoArmazenamento : Model.Base.IModel
    {
        public long id { get; set; }
        public int? configuracaovalidada { get; set; }
        public string iddiretorioprincipal { get; set; }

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
