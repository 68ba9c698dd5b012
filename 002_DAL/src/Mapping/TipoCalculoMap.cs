using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tipocalculo, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class TipoCalculoMap : EntityTypeConfiguration<TipoCalculo>, IMapping
    {
        public TipoCalculoMap()
        {
            HasKey(t => t.codigo);
            ToTable("tipocalculo", "public");
        }
    }
}
