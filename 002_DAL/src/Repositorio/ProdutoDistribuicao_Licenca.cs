/*
 * Lists ProdutoDistribuicao_Licenca rows that match a predicate supplied by the caller.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorio
{
  public class ProdutoDistribuicao_Licenca : Repositorio<Model.ProdutoDistribuicao_Licenca>, IDisposable
  {
    public ProdutoDistribuicao_Licenca()
    {
    }

    public ProdutoDistribuicao_Licenca(ITransacao trx) : base(trx)
    {
    }

    public List<Model.ProdutoDistribuicao_Licenca> Select(Expression<Func<Model.ProdutoDistribuicao_Licenca, bool>> predicate)
    {
      // The query is executed here by ToList; an empty result gives an empty list, never null.
      return this.getWhere(predicate).ToList<Model.ProdutoDistribuicao_Licenca>();
    }
  }
}
