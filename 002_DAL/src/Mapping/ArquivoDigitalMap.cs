using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.arquivodigital, keyed by sequencia, which the database numbers (identity); the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ArquivoDigitalMap : EntityTypeConfiguration<Model.ArquivoDigital>, IMapping
    {
        public ArquivoDigitalMap()
        {
            HasKey(t => t.sequencia);
            ToTable("arquivodigital", "public");
            Property(t => t.sequencia).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
        }
    }
}
