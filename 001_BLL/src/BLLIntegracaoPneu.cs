/*
 * Runs a predicate query over IntegracaoPneu records on a repository that lives only for this
 * call, and logs any failure before throwing it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class BLLIntegracaoPneu
    {
        public List<Model.IntegracaoPneu> Select(Expression<Func<Model.IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                // Callers get a plain Exception with only the original message; the original
                // exception type and stack trace go only to the log.
                throw new Exception(ex.Message);
            }
        }
    }
}
