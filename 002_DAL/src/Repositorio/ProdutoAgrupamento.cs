/*
 * Fetches the default grouping row for one product within a grupo and empresa.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class ProdutoAgrupamento : Repositorio<Model.ProdutoAgrupamento>, IDisposable
  {
    public ProdutoAgrupamento()
    {
    }

    public ProdutoAgrupamento(ITransacao trx) : base(trx)
    {
    }

    public Model.ProdutoAgrupamento buscaDadosProduto(int grupo, int empresa, string codigoProduto)
    {
      // Only rows with padrao equal to 1 count. When none matches, this freshly created empty
      // instance is returned, so the method never returns null and callers must inspect its fields
      // instead.
      Model.ProdutoAgrupamento produtoAgrupamento1 = new Model.ProdutoAgrupamento();
      Model.ProdutoAgrupamento produtoAgrupamento2 = this.getWhere((System.Linq.Expressions.Expression<Func<Model.ProdutoAgrupamento, bool>>) (x => x.grupo == grupo && (int) x.empresa == (int) empresa && x.produto_id == codigoProduto && (int) x.padrao == 1)).FirstOrDefault<Model.ProdutoAgrupamento>();
      if (produtoAgrupamento2 != null)
        produtoAgrupamento1 = produtoAgrupamento2;
      return produtoAgrupamento1;
    }
  }
}
