using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.produtoagrupamento, keyed by grupo, empresa, produto_id, grupoProduto_id and
    /// subGrupo_id (the order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class ProdutoAgrupamentoMap : EntityTypeConfiguration<ProdutoAgrupamento>, IMapping
    {
        public ProdutoAgrupamentoMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.produto_id, t.grupoProduto_id, t.subGrupo_id });
            ToTable("produtoagrupamento", "public");
        }
    }
}
