using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.pracapedagio (key id and columns by the Context conventions) and its navigation
    /// properties.
    /// </summary>
    public class PracaPedagioMap : EntityTypeConfiguration<PracaPedagio>, IMapping
    {
        public PracaPedagioMap()
        {
            ToTable("pracapedagio", "public");
            // Each price row points at its toll plaza through idpRacaPedagio_id.
            HasMany(t => t.pRacaPedagioValor_idpRacaPedagio).WithRequired().HasForeignKey(v => v.idpRacaPedagio_id);
        }
    }
}
