using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.idioma, keyed by codigo; the other columns follow the Context conventions.
    /// </summary>
    public class IdiomaMap : EntityTypeConfiguration<Idioma>, IMapping
    {
        public IdiomaMap()
        {
            HasKey(t => t.codigo);
            ToTable("idioma", "public");
            // The translations and the users are not reached through the language here.
            Ignore(t => t.mensagemSistematraducao_codigoIdioma);
            Ignore(t => t.usuario_codigoIdioma);
        }
    }
}
