/*
 * Maps Filial_IntegracaoPneu to table filial_integracaopneu in schema public, with every column
 * except dtalt marked required.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class Filial_IntegracaoPneuMap : EntityTypeConfiguration<Filial_IntegracaoPneu>, DAL.Mapping.Base.IMapping
    {
        public Filial_IntegracaoPneuMap()
        {
            HasKey(t => t.id);
            ToTable("filial_integracaopneu", "public");

            // With DatabaseGeneratedOption.None the caller must assign id before inserting, and an
            // unset key is sent with its default value.
            Property(t => t.id).IsRequired().HasColumnName("id").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            // This map sets up no navigation or foreign key, so the link is held by value alone.
            Property(t => t.idintegpneucfg).IsRequired().HasColumnName("idintegpneucfg");

            Property(t => t.grupo).IsRequired().HasColumnName("grupo");
            Property(t => t.empresa).IsRequired().HasColumnName("empresa");
            Property(t => t.filial).IsRequired().HasColumnName("filial");
            Property(t => t.codigoexterno).IsRequired().HasColumnName("codigoexterno");

            Property(t => t.dtinc).IsRequired().HasColumnName("dtinc");
            Property(t => t.dtalt).HasColumnName("dtalt");
        }
    }
}
