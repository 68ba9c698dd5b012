using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.editipo, keyed by grupo, empresa and codigo (the order of key()).
    /// </summary>
    public class EdiTipoMap : EntityTypeConfiguration<Model.EdiTipo>, IMapping
    {
        public EdiTipoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.codigo });
            ToTable("editipo", "public");
        }
    }
}
