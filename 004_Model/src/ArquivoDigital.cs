using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// File attached to a row of another table (nomeTabela, pkTabela); its content is in arquivo or,
    /// once synchronised, in the stored file idarquivobinario.
    /// </summary>
    public class ArquivoDigital : Model.Base.IModel
    {
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int tipoArquivoDigital_id { get; set; }
        public string nomeTabela { get; set; }
        public string pkTabela { get; set; }
        public string nomeArquivo { get; set; }
        public DateTime dtArquivo { get; set; }
        public int padrao { get; set; }
        public byte[] arquivo { get; set; }
        public long? idarquivobinario { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Sequencia {0}, ", sequencia);
            return s.ToString();
        }

        /// <summary>
        /// Key order: sequencia.
        /// </summary>
        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(sequencia, 0);
            return key;
        }
    }
}
