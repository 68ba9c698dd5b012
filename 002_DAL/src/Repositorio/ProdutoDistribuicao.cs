/*
 * Lists ProdutoDistribuicao rows that match a caller-supplied predicate.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorio
{
  public class ProdutoDistribuicao : Repositorio<Model.ProdutoDistribuicao>, IDisposable
  {
    public ProdutoDistribuicao()
    {
    }

    public ProdutoDistribuicao(ITransacao trx) : base(trx)
    {
    }

    public List<Model.ProdutoDistribuicao> Select(Expression<Func<Model.ProdutoDistribuicao, bool>> predicate)
    {
      // ToList runs the query immediately and returns every match, or an empty list rather than
      // null when nothing matches.
      return this.getWhere(predicate).ToList<Model.ProdutoDistribuicao>();
    }
  }
}
