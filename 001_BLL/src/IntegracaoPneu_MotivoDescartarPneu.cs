/*
 * Reads and writes IntegracaoPneu_MotivoDescartarPneu records for the rest of the program. Each
 * method creates one DAL repository, makes a single call on it and disposes it. Query failures are
 * logged and thrown again, while lookup, update and insert errors pass straight to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_MotivoDescartarPneu
    {
        public List<Model.IntegracaoPneu_MotivoDescartarPneu> Select(Expression<Func<Model.IntegracaoPneu_MotivoDescartarPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_MotivoDescartarPneu Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu())
                return rep_intpneu.get(pId);
        }
        /// <summary>
        /// Nothing is checked here; the object goes to the repository's update exactly as given.
        /// </summary>
        public void Atualizar(Model.IntegracaoPneu_MotivoDescartarPneu pIntegracaoPneuMotDesPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu())
                rep_intpneu.update(pIntegracaoPneuMotDesPneu);
        }
        public Model.IntegracaoPneu_MotivoDescartarPneu Incluir(Model.IntegracaoPneu_MotivoDescartarPneu pIntegracaoPneuMotDesPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MotivoDescartarPneu())
            {
                // The new id comes from the repository sequence and is written onto the caller's
                // object before the insert.
                pIntegracaoPneuMotDesPneu.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuMotDesPneu);
            }
        }
    }
}
