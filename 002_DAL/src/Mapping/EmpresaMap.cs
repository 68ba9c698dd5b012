using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.empresa, keyed by grupo and codigo; the other columns follow the Context
    /// conventions.
    /// </summary>
    public class EmpresaMap : EntityTypeConfiguration<Empresa>, IMapping
    {
        public EmpresaMap()
        {
            HasKey(t => new { t.grupo_id, t.codigo });
            ToTable("empresa", "public");
        }
    }
}
