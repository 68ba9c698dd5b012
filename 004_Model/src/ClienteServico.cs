/*
 * Stores the last reported state of one service of a hub client, with its version, error flag and
 * timestamps. Only id is used as the key.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// State of one service of a NorveTor client as last reported (public.clienteservico); id is an
    /// identity.
    /// </summary>
    public class ClienteServico : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This equals Cliente.id. The navigation property idCliente points to the same client.
        /// </summary>
        public long idCliente_id { get; set; }
        public String nomeServico { get; set; }
        /// <summary>
        /// This is nullable, so it can be null for a service with no recorded run.
        /// </summary>
        public DateTime? dtultiMaExecucao { get; set; }
        public int tipo { get; set; }
        public int status { get; set; }
        public int codigoServico { get; set; }
        public int? servicoComErro { get; set; }
        public String versao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }

        public virtual Cliente idCliente { get; set; }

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
