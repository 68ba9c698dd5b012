/*
 * Configures Entity Framework to map Rastreadora_Veiculo entities onto public.rastreadora_veiculo,
 * where idrastcfg, grupo, empresa, idrastreadora, numeroantena and dtinc are required and
 * idrastcta is optional.
 */
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping.Manutencao
{
    public class Rastreadora_VeiculoMap : EntityTypeConfiguration<Rastreadora_Veiculo>, IMapping
    {
        public Rastreadora_VeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.id);

            // Table & Column Mappings
            this.ToTable("rastreadora_veiculo", "public");
            // As in the other mappings of this namespace, id is not database-generated, so the
            // caller supplies a unique value before inserting.
            this.Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.idrastcfg).HasColumnName("idrastcfg").IsRequired();
            // idrastcta has no IsRequired, unlike idrastcfg above, so a row can be saved without
            // it when its property type is nullable.
            this.Property(t => t.idrastcta).HasColumnName("idrastcta");
            this.Property(t => t.grupo).HasColumnName("grupo").IsRequired();
            this.Property(t => t.empresa).HasColumnName("empresa").IsRequired();
            this.Property(t => t.idrastreadora).HasColumnName("idrastreadora").IsRequired();
            this.Property(t => t.numeroantena).HasColumnName("numeroantena").IsRequired();
            this.Property(t => t.descricao).HasColumnName("descricao");
            this.Property(t => t.codigointegracao).HasColumnName("codigointegracao");
            this.Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            this.Property(t => t.dtalt).HasColumnName("dtalt");
        }
    }
}
