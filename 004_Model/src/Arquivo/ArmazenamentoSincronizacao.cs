using System;
using System.Text;

namespace Model.Arquivo
{
    /// <summary>
    /// Storage synchronisation request and the result of processing it.
    /// </summary>
    public class ArmazenamentoSincronizacao : Model.Base.IModel
    {
        public long id { get; set; }
        public int situacao { get; set; }
        public string mensagemretorno { get; set; }
        public DateTime? dtprocessamento { get; set; }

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
