using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.fluxoprovisao, keyed by grupo, empresa and sequencia (the order of key()); the
    /// other columns follow the Context conventions.
    /// </summary>
    public class FluxoProvisaoMap : EntityTypeConfiguration<FluxoProvisao>, IMapping
    {
        public FluxoProvisaoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia });
            ToTable("fluxoprovisao", "public");
        }
    }
}
