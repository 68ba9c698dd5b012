/*
 * Offers only a predicate query over IntegracaoPneu_UrlWebService records, run on a repository
 * that is disposed after the call. Failures are logged and thrown again as a plain Exception with
 * the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_UrlWebService
    {
        public List<Model.IntegracaoPneu_UrlWebService> Select(Expression<Func<Model.IntegracaoPneu_UrlWebService, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_UrlWebService rep_intpneu = new DAL.Repositorio.IntegracaoPneu_UrlWebService())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
    }
}
