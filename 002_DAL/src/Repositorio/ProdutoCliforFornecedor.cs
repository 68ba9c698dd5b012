/*
 * Resolves the internal product code for a supplier's product code, first through the per-supplier
 * mapping and then by fuel code.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class ProdutoCliforFornecedor : Repositorio<Model.ProdutoCliforFornecedor>, IDisposable
  {
    public ProdutoCliforFornecedor()
    {
    }

    public ProdutoCliforFornecedor(ITransacao trx) : base(trx)
    {
    }

    public string buscaProdutoPorProdutoOrigem(int grupo, int empresa, string codigoProdutoOrigem, string fornecedor)
    {
      // fornecedor is compared with cnpjCpfCodigo, so it must be in the same form as the stored
      // value.
      string str = this.getWhere((System.Linq.Expressions.Expression<Func<Model.ProdutoCliforFornecedor, bool>>) (x => x.grupo == grupo && (int) x.empresa == (int) empresa && x.produtoOrigem == codigoProdutoOrigem && x.cnpjCpfCodigo == fornecedor)).Select<Model.ProdutoCliforFornecedor, string>((System.Linq.Expressions.Expression<Func<Model.ProdutoCliforFornecedor, string>>) (x => x.produto)).FirstOrDefault<string>();
      if (str == null)
        str = new Produto(this.trx).buscaProdutoPorTipoCombustivel(grupo, empresa, codigoProdutoOrigem);
      return str;
    }
  }
}
