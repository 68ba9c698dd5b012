using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// SQL command the NorveTor hub keeps for a client, with the result sent back
    /// (public.clientecomando).
    /// </summary>
    public class ClienteComando : Model.Base.IModel
    {
        public long id { get; set; }
        public long idCliente_id { get; set; }
        public int tipoComando { get; set; }
        public String comando { get; set; }
        public int situacao { get; set; }
        public String resultado { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);

            return s.ToString();
        }

        public object[] key()
        {
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}
