/*
 * Maps service parameters onto manutencao.gerenciamentoservico_parametro, one row per parameter
 * name within a service. Each row needs a parent service row through codigoServico. The same
 * (codigoServico, nomeParametro) pair is the foreign key that the list-entry mapping points back
 * to.
 */
namespace Logger.DAL.Mapping
{
    using global::Logger.Util.Enums;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class GerenciamentoServicoParametroMap : EntityTypeConfiguration<global::Logger.Model.GerenciamentoServicoParametro>, IMapping
    {
        public GerenciamentoServicoParametroMap()
        {
            // Example: service 7 may have parameters named A and B, but a second parameter A for
            // service 7 breaks the key.
            HasKey(t => new { t.codigoServico, t.nomeParametro });
            this.Property(t => t.codigoServico).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.nomeParametro).IsRequired().HasMaxLength(8000);
            this.Property(t => t.descricaoParametro).HasMaxLength(8000);
            this.Property(t => t.valorParametro).HasMaxLength(8000);
            // formatoParametro, visivel and lista only get column names here, so their type and
            // nullability follow the model's conventions.
            this.ToTable("gerenciamentoservico_parametro", "manutencao");
            this.Property(t => t.codigoServico).HasColumnName("codigoservico");
            this.Property(t => t.nomeParametro).HasColumnName("nomeparametro");
            this.Property(t => t.descricaoParametro).HasColumnName("descricaoparametro");
            this.Property(t => t.formatoParametro).HasColumnName("formatoparametro");
            this.Property(t => t.valorParametro).HasColumnName("valorparametro");
            this.Property(t => t.visivel).HasColumnName("visivel");
            this.Property(t => t.lista).HasColumnName("lista");
            // Relationships
            this.HasRequired(t => t.gerenciamentoServico).WithMany(t => t.gerenciamentoServicoParametros).HasForeignKey(d => d.codigoServico);
        }
    }
}
