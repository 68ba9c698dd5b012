using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.manifesto, keyed by grupo, empresa and numero (the order of key()); the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ManifestoMap : EntityTypeConfiguration<Manifesto>, IMapping
    {
        public ManifestoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.numero });
            ToTable("manifesto", "public");
        }
    }
}
