/*
 * Maps the ModeloPneu entity to table modelopneu in the public schema, keyed by codigo rather than
 * id.
 */
using System.Data.Entity.ModelConfiguration;
using Model;
using DAL.Mapping.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Mapping.Manutencao
{
    public class ModeloPneuMap : EntityTypeConfiguration<ModeloPneu>, IMapping
	{
		public ModeloPneuMap()
		{
			HasKey(t => t.codigo);
			ToTable("modelopneu", "public");
			
            // The database does not generate codigo, so the application must give each new row a
            // unique value before saving.
            Property(t => t.codigo).HasColumnName("codigo").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.fabricante).HasColumnName("fabricante");
            Property(t => t.marcapneu).HasColumnName("marcapneu");
            // tipo and ativoinativo are required, while dtinativo is optional, so a row can be
            // saved with dtinativo null.
            Property(t => t.tipo).HasColumnName("tipo").IsRequired();
            Property(t => t.ativoinativo).HasColumnName("ativoinativo").IsRequired();
            Property(t => t.dtinativo).HasColumnName("dtinativo");
            Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            Property(t => t.dtalt).HasColumnName("dtalt");
		}
	}
}
