/*
 * Represents a hub client: its id, its login, and its environment and service rows. Only id is
 * used as the key.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Model
{
    /// <summary>
    /// Installation registered on the NorveTor hub, with the login it reports under
    /// (public.cliente).
    /// </summary>
    public class Cliente : Model.Base.IModel
    {
        public Cliente()
        {
            // Both collections start empty rather than null, so callers can add to or enumerate
            // them on a new instance.
            this.clienteAmbiente_idCliente = new List<ClienteAmbiente>();
            this.clienteServico_idCliente = new List<ClienteServico>();
        }

        public long id { get; set; }
        public String usuario { get; set; }
        public String senha { get; set; }

        /// <summary>
        /// Hold the ClienteAmbiente and ClienteServico rows whose idCliente_id equals this id.
        /// </summary>
        public virtual ICollection<ClienteAmbiente> clienteAmbiente_idCliente { get; set; }
        public virtual ICollection<ClienteServico> clienteServico_idCliente { get; set; }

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
