using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.administradorapeftipofavorecido, keyed by codigo_id and tipoFavorecido (the
    /// order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class AdministradoraPefTipoFavorecidoMap : EntityTypeConfiguration<AdministradoraPefTipoFavorecido>, IMapping
    {
        public AdministradoraPefTipoFavorecidoMap()
        {
            HasKey(t => new { t.codigo_id, t.tipoFavorecido });
            ToTable("administradorapeftipofavorecido", "public");
        }
    }
}
