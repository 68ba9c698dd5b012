/*
 * Query-only repository for Model.IntegracaoPneu_UrlWebService, with no insert, update or sequence
 * helpers.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class IntegracaoPneu_UrlWebService : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_UrlWebService>, IDisposable
    {
        public IntegracaoPneu_UrlWebService()
            : base()
        {
        }

        public IntegracaoPneu_UrlWebService(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu_UrlWebService> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_UrlWebService, Boolean>> predicate)
        {
            // Sends the caller's predicate to getWhere and returns every matching row as a list.
            return getWhere(predicate).ToList();
        }

    }

}
