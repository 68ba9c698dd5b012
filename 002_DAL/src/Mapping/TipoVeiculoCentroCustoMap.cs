using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.tipoveiculocentrocusto, keyed by tipoVeiculo_id, empresalocado and filialLocado
    /// (the order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class TipoVeiculoCentroCustoMap : EntityTypeConfiguration<TipoVeiculoCentroCusto>, IMapping
    {
        public TipoVeiculoCentroCustoMap()
        {
            HasKey(t => new { t.tipoVeiculo_id, t.empresalocado, t.filialLocado });
            ToTable("tipoveiculocentrocusto", "public");
        }
    }
}
