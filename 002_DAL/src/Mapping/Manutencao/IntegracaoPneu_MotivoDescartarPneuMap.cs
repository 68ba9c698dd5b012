/*
 * Maps IntegracaoPneu_MotivoDescartarPneu to table integracaopneu_motivodescartarpneu in the
 * public schema, using the same id, idintegpneucfg, codigoexterno, descricao and dtinc layout as
 * the other IntegracaoPneu code tables.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_MotivoDescartarPneuMap : EntityTypeConfiguration<IntegracaoPneu_MotivoDescartarPneu>, IMapping
	{
		public IntegracaoPneu_MotivoDescartarPneuMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_motivodescartarpneu", "public");
			
            // The key is assigned by code, not by the database, so each new row needs a unique id
            // set before saving.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            // Only descricao is optional in this table.
            Property(t => t.descricao).HasColumnName("descricao");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
		}
	}
}
