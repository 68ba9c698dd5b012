/*
 * Product lookups scoped by grupo and empresa, each filtering through getWhere and taking the
 * first match of one projected column.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
  public class Produto : Repositorio<Model.Produto>, IDisposable
  {
    public Produto()
    {
    }

    public Produto(ITransacao trx) : base(trx)
    {
    }

    public string buscaTipoCombustivel(int grupo, int empresa, string codigoProduto)
    {
      // FirstOrDefault on an int projection yields 0 when no product matches, so a missing product
      // comes back as the string "0", not null.
      return this.getWhere((System.Linq.Expressions.Expression<Func<Model.Produto, bool>>) (x => x.grupo == grupo && (int) x.empresa == (int) empresa && x.codigo == codigoProduto)).Select<Model.Produto, int>((System.Linq.Expressions.Expression<Func<Model.Produto, int>>) (x => (int) x.tipoCombustivel)).FirstOrDefault<int>().ToString();
    }

    public string buscaProdutoPorTipoCombustivel(int grupo, int empresa, string tipoCombustivel)
    {
      // Maps a CTF fuel code back to a product code; null is returned when no product in this
      // grupo and empresa carries that code.
      string codigo = this.getWhere((System.Linq.Expressions.Expression<Func<Model.Produto, bool>>) (x => x.grupo == grupo && (int) x.empresa == (int) empresa && x.codigoCombustivelCtf == tipoCombustivel)).Select<Model.Produto, string>((System.Linq.Expressions.Expression<Func<Model.Produto, string>>) (x => x.codigo)).FirstOrDefault<string>();
      if (codigo != null)
        return codigo.ToString();
      return (string) null;
    }
  }
}
