using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.cliente, keyed by id; its environments and services are read through their own
    /// repositories.
    /// </summary>
    public class ClienteMap : EntityTypeConfiguration<Cliente>, IMapping
    {
        public ClienteMap()
        {
            HasKey(t => t.id);
            ToTable("cliente", "public");
            Ignore(t => t.clienteAmbiente_idCliente);
            Ignore(t => t.clienteServico_idCliente);
        }
    }
}
