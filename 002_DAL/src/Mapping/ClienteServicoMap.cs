using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.clienteservico; id is an identity column and the client is read through its own
    /// repository.
    /// </summary>
    public class ClienteServicoMap : EntityTypeConfiguration<ClienteServico>, IMapping
    {
        public ClienteServicoMap()
        {
            HasKey(t => t.id);
            ToTable("clienteservico", "public");
            Property(t => t.id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Ignore(t => t.idCliente);
        }
    }
}
