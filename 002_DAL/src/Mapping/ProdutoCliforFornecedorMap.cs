using System.Data.Entity.ModelConfiguration;
using DAL.Mapping.Base;
using Model;

namespace DAL.Mapping
{
    /// <summary>
    /// Maps public.produtocliforfornecedor, keyed by grupo, empresa, cnpjCpfCodigo and
    /// produtoOrigem (the order of key()); the other columns follow the Context conventions.
    /// </summary>
    public class ProdutoCliforFornecedorMap : EntityTypeConfiguration<ProdutoCliforFornecedor>, IMapping
    {
        public ProdutoCliforFornecedorMap()
        {
            HasKey(t => new { t.grupo, t.empresa, t.cnpjCpfCodigo, t.produtoOrigem });
            ToTable("produtocliforfornecedor", "public");
        }
    }
}
