/*
 * Business-layer entry point for IntegracaoPneu_TipoVeiculoPneu records, passing queries, lookups,
 * updates and inserts to DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu. A new repository is
 * opened and disposed for every method call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_TipoVeiculoPneu
    {
        public List<Model.IntegracaoPneu_TipoVeiculoPneu> Select(Expression<Func<Model.IntegracaoPneu_TipoVeiculoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                // Throws again as a base Exception with the original message, so code calling
                // Select sees that type while the full exception goes to the log.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_TipoVeiculoPneu Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_TipoVeiculoPneu pIntegracaoPneuTpVeicPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu())
                rep_intpneu.update(pIntegracaoPneuTpVeicPneu);
        }
        public Model.IntegracaoPneu_TipoVeiculoPneu Incluir(Model.IntegracaoPneu_TipoVeiculoPneu pIntegracaoPneuTpVeicPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculoPneu())
            {
                // The caller's object receives the id from the sequence before it is inserted, and
                // the object the repository returns is passed back.
                pIntegracaoPneuTpVeicPneu.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuTpVeicPneu);
            }
        }
    }
}
