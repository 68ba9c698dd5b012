/*
 * Stores and reads IntegracaoPneu_RetornoWS records through
 * DAL.Repositorio.IntegracaoPneu_RetornoWS, with one disposable repository per method call. Only
 * the predicate query has error handling; it logs the error and throws it again with the message
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_RetornoWS
    {
        public List<Model.IntegracaoPneu_RetornoWS> Select(Expression<Func<Model.IntegracaoPneu_RetornoWS, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_RetornoWS rep_intpneu = new DAL.Repositorio.IntegracaoPneu_RetornoWS())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_RetornoWS Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_RetornoWS rep_intpneu = new DAL.Repositorio.IntegracaoPneu_RetornoWS())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_RetornoWS pIntegracaoPneuRetWS)
        {
            using (DAL.Repositorio.IntegracaoPneu_RetornoWS rep_intpneu = new DAL.Repositorio.IntegracaoPneu_RetornoWS())
                rep_intpneu.update(pIntegracaoPneuRetWS);
        }
        /// <summary>
        /// Inserts a new record after setting its id from the repository sequence. The passed
        /// object is changed in place, and the result of the repository's insert is returned.
        /// </summary>
        public Model.IntegracaoPneu_RetornoWS Incluir(Model.IntegracaoPneu_RetornoWS pIntegracaoPneuRetWS)
        {
            using (DAL.Repositorio.IntegracaoPneu_RetornoWS rep_intpneu = new DAL.Repositorio.IntegracaoPneu_RetornoWS())
            {
                pIntegracaoPneuRetWS.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuRetWS);
            }
        }
    }
}
