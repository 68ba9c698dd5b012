/*
 * Maps the Model.MarcaPneu_IntegracaoPneu entity to table marcapneu_integracaopneu in the public
 * schema. Each row pairs a codigomarcapneu with a codigoexterno under an idintegpneucfg.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    /// <summary>
    /// This configuration class has the same name as the entity, so the generic argument is written
    /// as Model.MarcaPneu_IntegracaoPneu. Unqualified, the name would resolve to this class itself
    /// instead of the entity.
    /// </summary>
    public class MarcaPneu_IntegracaoPneu : EntityTypeConfiguration<Model.MarcaPneu_IntegracaoPneu>, IMapping
	{
		public MarcaPneu_IntegracaoPneu()
		{
			HasKey(t => t.id);
			ToTable("marcapneu_integracaopneu", "public");
			
            // id is supplied by code, not generated by the database.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            Property(t => t.codigomarcapneu).HasColumnName("codigomarcapneu").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            Property(t => t.dtalt).HasColumnName("dtalt");
		}
	}
}
