using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.usuario, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class UsuarioMap : EntityTypeConfiguration<Usuario>, IMapping
    {
        public UsuarioMap()
        {
            HasKey(t => t.codigo);
            ToTable("usuario", "public");
        }
    }
}
