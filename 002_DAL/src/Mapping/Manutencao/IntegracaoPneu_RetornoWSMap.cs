/*
 * Maps IntegracaoPneu_RetornoWS to table integracaopneu_retornows in the public schema. Unlike the
 * other IntegracaoPneu tables it has no codigoexterno column. Instead it holds operacao plus the
 * optional enviows, retornows, mensagemretornodetalhada and complemento columns.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_RetornoWSMap : EntityTypeConfiguration<IntegracaoPneu_RetornoWS>, IMapping
	{
		public IntegracaoPneu_RetornoWSMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_retornows", "public");
			
            // id is assigned by the application (DatabaseGeneratedOption.None), so each row needs
            // a unique value set before SaveChanges.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            // The required columns are operacao, idintegpneucfg and dtinc; every text column after
            // this one may be null.
            Property(t => t.operacao).HasColumnName("operacao").IsRequired();
            Property(t => t.enviows).HasColumnName("enviows");
            Property(t => t.retornows).HasColumnName("retornows");
            Property(t => t.mensagemretornodetalhada).HasColumnName("mensagemretornodetalhada");
            Property(t => t.complemento).HasColumnName("complemento");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
		}
	}
}
