/*
 * Stores the version, release and sub-release of one environment of a hub client, with its active
 * flag and timestamps. Only id is used as the key.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Version of one environment of a NorveTor client (public.clienteambiente); id is an identity.
    /// </summary>
    public class ClienteAmbiente : Model.Base.IModel
    {
        public long id { get; set; }
        /// <summary>
        /// This equals Cliente.id. The navigation property idCliente points to the same client.
        /// </summary>
        public long idCliente_id { get; set; }
        public int? tipoAmbiente { get; set; }
        public String versao { get; set; }
        public String release { get; set; }
        public String subRelease { get; set; }
        /// <summary>
        /// This is a plain int flag, not a bool; the values it takes are not shown.
        /// </summary>
        public int ativoInativo { get; set; }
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
