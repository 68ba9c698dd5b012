/*
 * Maps Veiculo_IntegracaoPneu to public.veiculo_integracaopneu. It has the same shape as the
 * vehicle-type mapping, but each row carries a placa instead of a vehicle-type code. The id is
 * assigned by the caller.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class Veiculo_IntegracaoPneuMap : EntityTypeConfiguration<Veiculo_IntegracaoPneu>, DAL.Mapping.Base.IMapping
    {
        public Veiculo_IntegracaoPneuMap()
        {
            HasKey(t => t.id);
            ToTable("veiculo_integracaopneu", "public");

            
            Property(t => t.id)
                .HasColumnName("id")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.idintegpneucfg)
                .HasColumnName("idintegpneucfg")
                .IsRequired();

            Property(t => t.placa)
                .HasColumnName("placa")
                .IsRequired();

            // codigoexterno is required alongside placa and idintegpneucfg, so a row cannot be
            // saved without its external code.
            Property(t => t.codigoexterno)
                .HasColumnName("codigoexterno")
                .IsRequired();

            Property(t => t.dtinc)
                .HasColumnName("dtinc")
                .IsRequired();

            // dtalt is the only column here that may be null.
            Property(t => t.dtalt)
                .HasColumnName("dtalt");
        }
    }
}
