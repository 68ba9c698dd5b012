/*
 * Maps list entries onto manutencao.gerenciamentoservico_parametro_lista, where each row holds one
 * value for a named parameter of a service. Each row must link through (codigoServico,
 * nomeParametro) to an existing parameter row.
 */
namespace Logger.DAL.Mapping
{
    using global::Logger.Util.Enums;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class GerenciamentoServicoParametroListaMap : EntityTypeConfiguration<global::Logger.Model.GerenciamentoServicoParametroLista>, IMapping
    {
        public GerenciamentoServicoParametroListaMap()
        {
            // Putting valorParametro in the key lets one parameter hold several values, but a
            // given value can appear only once for the same service and parameter name.
            HasKey(t => new { t.codigoServico, t.nomeParametro, t.valorParametro });
            this.Property(t => t.codigoServico).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.nomeParametro).IsRequired().HasMaxLength(8000);
            this.Property(t => t.valorParametro).IsRequired().HasMaxLength(8000);
            this.ToTable("gerenciamentoservico_parametro_lista", "manutencao");
            this.Property(t => t.codigoServico).HasColumnName("codigoservico");
            this.Property(t => t.nomeParametro).HasColumnName("nomeparametro");
            this.Property(t => t.valorParametro).HasColumnName("valorparametro");
            // Relationships
            this.HasRequired(t => t.gerenciamentoservicoParametro).WithMany(t => t.gerenciamentoServicoParametroLista)
                .HasForeignKey(d => new { d.codigoServico, d.nomeParametro });
        }
    }
}
