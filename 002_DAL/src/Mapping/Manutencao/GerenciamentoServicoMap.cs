/*
 * Maps the GerenciamentoServico entity to the table manutencao.gerenciamentoservico with the
 * Entity Framework fluent API. The constructor declares the key, the table and every column name,
 * so the lowercase database names bind to the entity's mixed-case properties.
 */
using Model.Manutencao;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Mapping.Manutencao
{
    public class GerenciamentoServicoMap : EntityTypeConfiguration<GerenciamentoServico>, DAL.Mapping.Base.IMapping
    {
        public GerenciamentoServicoMap()
        {
            // codigoServico is the primary key. The None option below means Entity Framework
            // expects the caller to set it before insert, rather than reading a database-generated
            // value back.
            HasKey(t => t.codigoServico);
            ToTable("gerenciamentoservico", "manutencao");


            Property(t => t.codigoServico)
                .HasColumnName("codigoservico")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(t => t.nome)
                .HasColumnName("nome")
                .IsRequired();

            Property(t => t.descricao)
                .HasColumnName("descricao");

            Property(t => t.versao)
                .HasColumnName("versao");

            // The column is named explicitly, so the property's spelling dtultiMaExecucao does not
            // decide the column name.
            Property(t => t.dtultiMaExecucao)
               .HasColumnName("dtultimaexecucao");

            Property(t => t.tipo)
                .HasColumnName("tipo")
                .IsRequired();

            Property(t => t.status)
                .HasColumnName("status");

            Property(t => t.ativoInativo)
                .HasColumnName("ativoinativo")
                .IsRequired();

            Property(t => t.dtinativo)
                .HasColumnName("dtinativo");
        }
    }
}
