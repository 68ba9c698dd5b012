using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.clienteambiente; id is an identity column and the client is read through its own
    /// repository.
    /// </summary>
    public class ClienteAmbienteMap : EntityTypeConfiguration<ClienteAmbiente>, IMapping
    {
        public ClienteAmbienteMap()
        {
            HasKey(t => t.id);
            ToTable("clienteambiente", "public");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Ignore(t => t.idCliente);
        }
    }
}
