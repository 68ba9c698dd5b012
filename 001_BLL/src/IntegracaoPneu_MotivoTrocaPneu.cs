/*
 * Manages IntegracaoPneu_MotivoTrocaPneu records through
 * DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu. It offers a logged predicate query, a lookup by
 * id, an update, and an insert that takes its key from a sequence. Each method holds its
 * repository only for the length of one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_MotivoTrocaPneu
    {
        public List<Model.IntegracaoPneu_MotivoTrocaPneu> Select(Expression<Func<Model.IntegracaoPneu_MotivoTrocaPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                // When a query fails, the error is logged with this class's type name and a new
                // Exception with the same message is thrown, which replaces the original exception
                // type.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_MotivoTrocaPneu Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_MotivoTrocaPneu pIntegracaoPneuMotTrocaPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu())
                rep_intpneu.update(pIntegracaoPneuMotTrocaPneu);
        }
        public Model.IntegracaoPneu_MotivoTrocaPneu Incluir(Model.IntegracaoPneu_MotivoTrocaPneu pIntegracaoPneuMotTrocaPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoTrocaPneu())
            {
                // Any id the caller had set is discarded in favour of the next sequence value.
                pIntegracaoPneuMotTrocaPneu.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuMotTrocaPneu);
            }
        }
    }
}
