/*
 * Maps TipoVeiculo_IntegracaoPneu to tipoveiculo_integracaopneu in the public schema, unlike the
 * manutencao schema named by the namespace. Each row holds a codigotipoveiculo and a codigoexterno
 * under an idintegpneucfg.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class TipoVeiculo_IntegracaoPneuMap : EntityTypeConfiguration<TipoVeiculo_IntegracaoPneu>, DAL.Mapping.Base.IMapping
    {
        public TipoVeiculo_IntegracaoPneuMap()
        {
            HasKey(t => t.id);
            ToTable("tipoveiculo_integracaopneu", "public");

            
            // id is assigned by the caller, not generated by the database.
            Property(t => t.id)
                .HasColumnName("id")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.idintegpneucfg)
                .HasColumnName("idintegpneucfg")
                .IsRequired();

            Property(t => t.codigotipoveiculo)
                .HasColumnName("codigotipoveiculo")
                .IsRequired();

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
