/*
 * Maps ModeloPneu_IntegracaoPneu to table modelopneu_integracaopneu in the public schema. It has
 * the same shape as the MarcaPneu_IntegracaoPneu mapping, with codigomodelopneu in place of
 * codigomarcapneu.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class ModeloPneu_IntegracaoPneuMap : EntityTypeConfiguration<ModeloPneu_IntegracaoPneu>, IMapping
	{
		public ModeloPneu_IntegracaoPneuMap()
		{
			HasKey(t => t.id);
			ToTable("modelopneu_integracaopneu", "public");
			
            // The key is assigned by the application; the database does not generate id.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            // codigomodelopneu and codigoexterno are both required; only dtalt may be null.
            Property(t => t.codigomodelopneu).HasColumnName("codigomodelopneu").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            Property(t => t.dtalt).HasColumnName("dtalt");
		}
	}
}
