using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.planocontahabilitadocentrocusto, keyed by codigo; the other columns follow the
    /// Context conventions.
    /// </summary>
    public class PlanoContaHabilitadoCentroCustoMap : EntityTypeConfiguration<PlanoContaHabilitadoCentroCusto>, IMapping
    {
        public PlanoContaHabilitadoCentroCustoMap()
        {
            HasKey(t => t.codigo);
            ToTable("planocontahabilitadocentrocusto", "public");
        }
    }
}
