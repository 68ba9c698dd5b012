/*
 * Wraps DAL.Repositorio.IntegracaoPneu_Filial so callers can query, fetch by id, update and insert
 * IntegracaoPneu_Filial records. Each method opens its own repository inside a using block and
 * disposes it before returning. The predicate query logs errors and throws them again with only
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_Filial
    {
        public List<Model.IntegracaoPneu_Filial> Select(Expression<Func<Model.IntegracaoPneu_Filial, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_Filial rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Filial())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_Filial Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_Filial rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Filial())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_Filial pIntegracaoPneuFilial)
        {
            using (DAL.Repositorio.IntegracaoPneu_Filial rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Filial())
                rep_intpneu.update(pIntegracaoPneuFilial);
        }
        public Model.IntegracaoPneu_Filial Incluir(Model.IntegracaoPneu_Filial pIntegracaoPneuFilial)
        {
            using (DAL.Repositorio.IntegracaoPneu_Filial rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Filial())
            {
                // The caller does not supply an id: one is drawn from the repository sequence and
                // set on the passed object, so the caller sees that object changed.
                pIntegracaoPneuFilial.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuFilial);
            }
        }
    }
}
