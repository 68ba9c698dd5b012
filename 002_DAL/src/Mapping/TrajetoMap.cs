using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.trajeto, keyed by grupo_id, empresa and codigo (the order of key()); the other
    /// columns follow the Context conventions.
    /// </summary>
    public class TrajetoMap : EntityTypeConfiguration<Trajeto>, IMapping
    {
        public TrajetoMap()
        {
            HasKey(t => new { t.grupo_id, t.empresa, t.codigo });
            ToTable("trajeto", "public");
        }
    }
}
