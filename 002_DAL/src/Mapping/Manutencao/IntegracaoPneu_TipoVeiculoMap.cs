/*
 * Maps IntegracaoPneu_TipoVeiculo to table integracaopneu_tipoveiculo in the public schema. It
 * adds optional tracao and totalpneu columns to the usual idintegpneucfg, codigoexterno, descricao
 * and dtinc layout.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_TipoVeiculoMap : EntityTypeConfiguration<IntegracaoPneu_TipoVeiculo>, IMapping
	{
		public IntegracaoPneu_TipoVeiculoMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_tipoveiculo", "public");
			
            // The database does not generate id, so code sets a unique value before inserting.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            Property(t => t.descricao).HasColumnName("descricao");
            // tracao and totalpneu are optional, so a row saved without them still passes
            // validation.
            Property(t => t.tracao).HasColumnName("tracao");
            Property(t => t.totalpneu).HasColumnName("totalpneu");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
		}
	}
}
