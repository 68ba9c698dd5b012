/*
 * Configures Entity Framework to map Rastreadora_Conta entities onto public.rastreadora_conta,
 * with idrastcfg, grupo, empresa, idrastreadora and codigoconta required alongside the key.
 */
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping.Manutencao
{
    public class Rastreadora_ContaMap : EntityTypeConfiguration<Rastreadora_Conta>, IMapping
    {
        public Rastreadora_ContaMap()
        {
            // Primary Key
            this.HasKey(t => t.id);

            // Table & Column Mappings
            this.ToTable("rastreadora_conta", "public");
            // The key is not database-generated, so each new Rastreadora_Conta needs a unique id
            // assigned before SaveChanges, and a repeated id clashes with an existing row's
            // primary key.
            this.Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.idrastcfg).HasColumnName("idrastcfg").IsRequired();
            this.Property(t => t.grupo).HasColumnName("grupo").IsRequired();
            this.Property(t => t.empresa).HasColumnName("empresa").IsRequired();
            this.Property(t => t.idrastreadora).HasColumnName("idrastreadora").IsRequired();
            this.Property(t => t.codigoconta).HasColumnName("codigoconta").IsRequired();
            this.Property(t => t.descricao).HasColumnName("descricao");
            this.Property(t => t.codigointegracao).HasColumnName("codigointegracao");
            this.Property(t => t.tipocontadescricao).HasColumnName("tipocontadescricao");
            this.Property(t => t.tipocontacodigo).HasColumnName("tipocontacodigo");
            // dtinc is required while dtalt is optional, so a row can be saved with no dtalt value
            // when its property type is nullable.
            this.Property(t => t.dtinc).HasColumnName("dtinc").IsRequired();
            this.Property(t => t.dtalt).HasColumnName("dtalt");
        }
    }
}
