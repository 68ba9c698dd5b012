using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.produto, keyed by grupo, empresa and codigo (the order of key()); the other
    /// columns follow the Context conventions.
    /// </summary>
    public class ProdutoMap : EntityTypeConfiguration<Produto>, IMapping
    {
        public ProdutoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.codigo });
            ToTable("produto", "public");
        }
    }
}
