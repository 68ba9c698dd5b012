using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.ediautomaticolog, keyed by grupo, empresa, sequencia_id and sequenciaProgramacao (the
    /// order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class EdiAutomaticoLogMap : EntityTypeConfiguration<Model.EdiAutomaticoLog>, IMapping
    {
        public EdiAutomaticoLogMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.sequencia_id, t.sequenciaProgramacao });
            ToTable("ediautomaticolog", "public");
        }
    }
}
