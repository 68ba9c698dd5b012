/*
 * Maps the IntegracaoPneu_ModeloPneu entity to table integracaopneu_modelopneu in the public
 * schema, naming each column explicitly in lowercase.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class IntegracaoPneu_ModeloPneuMap : EntityTypeConfiguration<IntegracaoPneu_ModeloPneu>, IMapping
	{
		public IntegracaoPneu_ModeloPneuMap()
		{
			HasKey(t => t.id);
			ToTable("integracaopneu_modelopneu", "public");
			
            // The database does not generate id, so code assigns it before insert; IsRequired on
            // the key adds nothing beyond what a key already implies.
            Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // idintegpneucfg and codigoexterno must be non-null on save; descricao and
            // codigoexternomarcapneu may be null.
            Property(t => t.idintegpneucfg).HasColumnName("idintegpneucfg").IsRequired();
            Property(t => t.codigoexterno).HasColumnName("codigoexterno").IsRequired();
            Property(t => t.descricao).HasColumnName("descricao");
            Property(t => t.codigoexternomarcapneu).HasColumnName("codigoexternomarcapneu");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
		}
	}
}
