using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tipoveiculo, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class TipoVeiculoMap : EntityTypeConfiguration<TipoVeiculo>, IMapping
    {
        public TipoVeiculoMap()
        {
            HasKey(t => t.codigo);
            ToTable("tipoveiculo", "public");
        }
    }
}
