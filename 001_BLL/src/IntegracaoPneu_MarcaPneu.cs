/*
 * Queries, loads, updates and inserts IntegracaoPneu_MarcaPneu records by handing each call to a
 * newly created repository that is disposed when the call ends. Nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_MarcaPneu
    {
        public List<Model.IntegracaoPneu_MarcaPneu> Select(Expression<Func<Model.IntegracaoPneu_MarcaPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_MarcaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MarcaPneu())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                // The logger receives this.ToString(), which yields the full type name
                // BLL.IntegracaoPneu_MarcaPneu because ToString is not overridden here.
                Logger.Logger.error(this.ToString(), ex);
                // The new Exception carries only the original message, so callers cannot catch the
                // original exception type.
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_MarcaPneu Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_MarcaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MarcaPneu())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_MarcaPneu pIntegracaoPneuMarcaPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MarcaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MarcaPneu())
                rep_intpneu.update(pIntegracaoPneuMarcaPneu);
        }
        public Model.IntegracaoPneu_MarcaPneu Incluir(Model.IntegracaoPneu_MarcaPneu pIntegracaoPneuMarcaPneu)
        {
            using (DAL.Repositorio.IntegracaoPneu_MarcaPneu rep_intpneu = new DAL.Repositorio.IntegracaoPneu_MarcaPneu())
            {
                // Order matters: the sequence value is assigned first so the record already has
                // its key when it is inserted.
                pIntegracaoPneuMarcaPneu.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuMarcaPneu);
            }
        }
    }
}
