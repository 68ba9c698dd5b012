using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.ediautomatico, keyed by grupo, empresa and sequencia (the order of key()).
    /// </summary>
    public class EdiAutomaticoMap : EntityTypeConfiguration<Model.EdiAutomatico>, IMapping
    {
        public EdiAutomaticoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia });
            ToTable("ediautomatico", "public");
        }
    }
}
