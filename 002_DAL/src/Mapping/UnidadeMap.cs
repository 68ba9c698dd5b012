using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.unidade, keyed by grupo, empresa, filial_id and codigo (the order of key()); the
    /// other columns follow the Context conventions.
    /// </summary>
    public class UnidadeMap : EntityTypeConfiguration<Unidade>, IMapping
    {
        public UnidadeMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.filial_id, t.codigo });
            ToTable("unidade", "public");
        }
    }
}
