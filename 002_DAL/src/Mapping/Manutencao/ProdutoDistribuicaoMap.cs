/*
 * Maps ProdutoDistribuicao to manutencao.produtodistribuicao. Every mapped column is required, so
 * a null value in any of them fails validation on save.
 */
using Model;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class ProdutoDistribuicaoMap : EntityTypeConfiguration<ProdutoDistribuicao>, DAL.Mapping.Base.IMapping
    {
        public ProdutoDistribuicaoMap()
        {
            HasKey(t => t.id);
            ToTable("produtodistribuicao", "manutencao");

            
            // id needs a value from the caller before insert, because the database is not expected
            // to generate it.
            Property(t => t.id)
                .HasColumnName("id")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.nome)
                .HasColumnName("nome")
                .IsRequired();

            Property(t => t.tipolicenca)
                .HasColumnName("tipolicenca")
                .IsRequired();

            Property(t => t.ativo)
                .HasColumnName("ativo")
                .IsRequired();

            Property(t => t.dtinc)
                .HasColumnName("dtinc")
                .IsRequired();
        }
    }
}
