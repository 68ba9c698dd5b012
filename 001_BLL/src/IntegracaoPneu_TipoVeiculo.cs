/*
 * Provides query, lookup, update and insert for IntegracaoPneu_TipoVeiculo records. Each operation
 * is handed to a DAL repository that is created and disposed within the call, so instances of this
 * class keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_TipoVeiculo
    {
        public List<Model.IntegracaoPneu_TipoVeiculo> Select(Expression<Func<Model.IntegracaoPneu_TipoVeiculo, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_TipoVeiculo rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculo())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Fetches one record by key without catching anything, unlike the predicate Select above.
        /// </summary>
        public Model.IntegracaoPneu_TipoVeiculo Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculo rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculo())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_TipoVeiculo pIntegracaoPneuTpVeic)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculo rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculo())
                rep_intpneu.update(pIntegracaoPneuTpVeic);
        }
        public Model.IntegracaoPneu_TipoVeiculo Incluir(Model.IntegracaoPneu_TipoVeiculo pIntegracaoPneuTpVeic)
        {
            using (DAL.Repositorio.IntegracaoPneu_TipoVeiculo rep_intpneu = new DAL.Repositorio.IntegracaoPneu_TipoVeiculo())
            {
                // The sequence comes first and the insert second: the repository assigns the key
                // before the record is written.
                pIntegracaoPneuTpVeic.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuTpVeic);
            }
        }
    }
}
