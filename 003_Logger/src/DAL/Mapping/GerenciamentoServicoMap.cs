/*
 * Maps the service model onto the table manutencao.gerenciamentoservico with lowercase column
 * names, keyed by codigoServico. It requires nome and caps the text of nome and descricao at 8000
 * characters.
 */
namespace Logger.DAL.Mapping
{
    using global::Logger.Util.Enums;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class GerenciamentoServicoMap : EntityTypeConfiguration<global::Logger.Model.GerenciamentoServico>, IMapping
    {
        public GerenciamentoServicoMap()
        {
            HasKey(t => t.codigoServico);
            // With database generation turned off, an inserted row keeps whatever codigoServico
            // the caller set, so a second insert with the same code clashes on the key.
            this.Property(t => t.codigoServico).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.nome).IsRequired().HasMaxLength(8000);
            this.Property(t => t.descricao).HasMaxLength(8000);
            this.ToTable("gerenciamentoservico", "manutencao");
            this.Property(t => t.codigoServico).HasColumnName("codigoservico");
            this.Property(t => t.nome).HasColumnName("nome");
            this.Property(t => t.descricao).HasColumnName("descricao");
            this.Property(t => t.versao).HasColumnName("versao");
            this.Property(t => t.status).HasColumnName("status");
            this.Property(t => t.dtUltimaExecucao).HasColumnName("dtultimaexecucao");
        }
    }
}
