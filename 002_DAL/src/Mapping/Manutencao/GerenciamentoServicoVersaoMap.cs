/*
 * Maps GerenciamentoServicoVersao to manutencao.gerenciamentoservico_versao. The constructor
 * declares the key, the required columns and the length limits that Entity Framework checks before
 * saving.
 */
using Model.Manutencao;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class GerenciamentoServicoVersaoMap : EntityTypeConfiguration<GerenciamentoServicoVersao>, DAL.Mapping.Base.IMapping
    {
        public GerenciamentoServicoVersaoMap()
        {
            // The key is sequencia alone, so no two rows may share a sequencia, even when they
            // belong to different services. The database does not generate it, so the caller
            // assigns it.
            HasKey(t => t.sequencia);
            ToTable("gerenciamentoservico_versao", "manutencao");

            
            // The property codigoServico_id is stored in the column codigoservico, which is the
            // key column name in gerenciamentoservico.
            Property(t => t.codigoServico_id)
                .HasColumnName("codigoservico")
                .IsRequired();

            
            Property(t => t.sequencia)
                .HasColumnName("sequencia")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.dtinc)
                .HasColumnName("dtinc")
                .IsRequired();

            Property(t => t.dtAlt)
                .HasColumnName("dtalt");

            // HasMaxLength(20) on both version columns lets Entity Framework validation reject
            // longer strings before save. The sub-release column below has no length rule and no
            // required rule.
            Property(t => t.versaoSistema)
                .HasColumnName("versaosistema")
                .IsRequired()
                .HasMaxLength(20);

            Property(t => t.releaseSistema)
                .HasColumnName("releasesistema")
                .IsRequired()
                .HasMaxLength(20);

            Property(t => t.subReleaseSistema)
               .HasColumnName("subreleasesistema");
            
            Property(t => t.versao)
                .HasColumnName("versao")
                .IsRequired();

            Property(t => t.dtVersao)
                .HasColumnName("dtversao")
                .IsRequired();

            Property(t => t.descricao)
                .HasColumnName("descricao")
                .IsRequired();

            Property(t => t.usuario)
               .HasColumnName("usuario");

            // The property observacaoinStalAcao is stored in the column observacaoinstalacao,
            // which has no constraints here.
            Property(t => t.observacaoinStalAcao)
                .HasColumnName("observacaoinstalacao");

        }
    }
}
