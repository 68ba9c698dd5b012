/*
 * Maps LoteExportacaoEdiParametro onto table public.loteexportacaoedi_parametro for Entity
 * Framework, with a four-part key whose first three parts also act as the foreign key to the
 * entity held in sequencia.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    public class LoteExportacaoEdiParametroMap : EntityTypeConfiguration<LoteExportacaoEdiParametro>, IMapping
    {
        public LoteExportacaoEdiParametroMap()
        {
            // None of the four key parts is generated by the database, so each must be set on the
            // object before an insert.
            HasKey(t => new
            {
                t.grupo,
                t.empresa,
                t.sequencia_id,
                t.sequenciaParametro
            });

            ToTable("loteexportacaoedi_parametro", "public");
            Property(t => t.grupo).HasColumnName("grupo").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.empresa).HasColumnName("empresa").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.sequencia_id).HasColumnName("sequencia").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.sequenciaParametro).HasColumnName("sequenciaparametro").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.nome).HasColumnName("nome");
            Property(t => t.descricao).HasColumnName("descricao");
            Property(t => t.valor).HasColumnName("valor");
            // The anonymous type's property order must match the key order of the entity in
            // sequencia, and WithMany() names no inverse collection.
            HasRequired(t => t.sequencia).WithMany().HasForeignKey(t => new { t.grupo, t.empresa, t.sequencia_id });
        }
    }
}
