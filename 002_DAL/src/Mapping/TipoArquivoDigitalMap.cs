using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tipoarquivodigital, keyed by codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class TipoArquivoDigitalMap : EntityTypeConfiguration<TipoArquivoDigital>, IMapping
    {
        public TipoArquivoDigitalMap()
        {
            HasKey(t => t.codigo);
            ToTable("tipoarquivodigital", "public");
        }
    }
}
