using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.grupo, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class GrupoMap : EntityTypeConfiguration<Grupo>, IMapping
    {
        public GrupoMap()
        {
            HasKey(t => t.codigo);
            ToTable("grupo", "public");
            // The companies are not in this context.
            Ignore(t => t.empresa_grupo);
        }
    }
}
