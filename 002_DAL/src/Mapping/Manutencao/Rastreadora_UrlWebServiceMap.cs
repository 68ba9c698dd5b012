/*
 * Configures Entity Framework to map Rastreadora_UrlWebService entities onto
 * public.rastreadora_urlwebservice, keyed by a caller-assigned id and with idrastreadora required.
 */
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping.Manutencao
{
    public class Rastreadora_UrlWebServiceMap : EntityTypeConfiguration<Rastreadora_UrlWebService>, IMapping
    {
        public Rastreadora_UrlWebServiceMap()
        {
            // Primary Key
            this.HasKey(t => t.id);

            // Table & Column Mappings
            this.ToTable("rastreadora_urlwebservice", "public");
            // DatabaseGeneratedOption.None means id is written exactly as set on the entity, so it
            // must be filled in before insert.
            this.Property(t => t.id).HasColumnName("id").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.idrastreadora).HasColumnName("idrastreadora").IsRequired();
            // None of the four URL columns is marked IsRequired, so Entity Framework does not
            // reject a row that leaves them null.
            this.Property(t => t.urlproducao).HasColumnName("urlproducao");
            this.Property(t => t.urlhomologacao).HasColumnName("urlhomologacao");
            this.Property(t => t.urlproducaoalternativa).HasColumnName("urlproducaoalternativa");
            this.Property(t => t.urlhomologacaoalternativa).HasColumnName("urlhomologacaoalternativa");
        }
    }
}
