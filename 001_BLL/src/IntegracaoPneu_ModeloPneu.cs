/*
 * Business-layer access to IntegracaoPneu_ModeloPneu records, handing each query, lookup, update
 * and insert to DAL.Repositorio.IntegracaoPneu_ModeloPneu. Every method scopes its repository to a
 * single call with using.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_ModeloPneu
    {
        public List<Model.IntegracaoPneu_ModeloPneu> Select(Expression<Func<Model.IntegracaoPneu_ModeloPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_ModeloPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_ModeloPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Looks the record up by its integer key. What comes back for a key that does not exist
        /// depends on the repository's get, and no exception is caught or logged here.
        /// </summary>
        public Model.IntegracaoPneu_ModeloPneu Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_ModeloPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_ModeloPneu())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_ModeloPneu pIntegracaoPneuModeloPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_ModeloPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_ModeloPneu())
                rep_intpneu.update(pIntegracaoPneuModeloPneu);
        }
        public Model.IntegracaoPneu_ModeloPneu Incluir(Model.IntegracaoPneu_ModeloPneu pIntegracaoPneuModeloPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_ModeloPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_ModeloPneu())
            {
                // Overwrites any id already on the object with the next sequence value, so passing
                // the same object to Incluir twice gives it a new id each time.
                pIntegracaoPneuModeloPneu.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuModeloPneu);
            }
        }
    }
}
