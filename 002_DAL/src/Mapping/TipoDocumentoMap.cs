using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tipodocumento, keyed by codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class TipoDocumentoMap : EntityTypeConfiguration<TipoDocumento>, IMapping
    {
        public TipoDocumentoMap()
        {
            HasKey(t => t.codigo);
            ToTable("tipodocumento", "public");
        }
    }
}
