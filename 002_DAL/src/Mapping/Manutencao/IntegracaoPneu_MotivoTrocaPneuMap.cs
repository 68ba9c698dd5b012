/*
 * Maps IntegracaoPneu_MotivoTrocaPneu to table integracaopneu_motivotrocapneu in the public
 * schema. It matches IntegracaoPneu_MotivoDescartarPneuMap column for column; only the entity and
 * table differ.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_MotivoTrocaPneuMap : EntityTypeConfiguration<IntegracaoPneu_MotivoTrocaPneu>, IMapping
	{
		public IntegracaoPneu_MotivoTrocaPneuMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_motivotrocapneu", "public");
			
            // id comes from the application, not the database, so a duplicate value fails on
            // insert.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            // descricao is the only nullable column; the other four are required on save.
            Property(t => t.descricao).HasColumnName("descricao");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
		}
	}
}
