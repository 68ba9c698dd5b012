/*
 * Gives the rest of the program query, update and insert access to IntegracaoPneu_Afericoes
 * records through DAL.Repositorio.IntegracaoPneu_Afericoes. Each method creates and disposes its
 * own repository, so no state is kept between calls. Only the predicate query logs and rewraps
 * failures; the other methods let repository exceptions pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_Afericoes
    {
        public List<Model.IntegracaoPneu_Afericoes> Select(Expression<Func<Model.IntegracaoPneu_Afericoes, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_Afericoes rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Afericoes())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_Afericoes Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_Afericoes rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Afericoes())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_Afericoes pIntegracaoPneuAfericoes)
        {
            using (DAL.Repositorio.IntegracaoPneu_Afericoes rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Afericoes())
                rep_intpneu.update(pIntegracaoPneuAfericoes);
        }
        public Model.IntegracaoPneu_Afericoes Incluir(Model.IntegracaoPneu_Afericoes pIntegracaoPneuAfericoes)
        {
            using (DAL.Repositorio.IntegracaoPneu_Afericoes rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Afericoes())
            {
                // The id always comes from the repository sequence and replaces whatever id the
                // caller set. It is assigned before insert so the stored record carries it, and
                // the object returned is whatever insert gives back.
                pIntegracaoPneuAfericoes.id = rep_intpneu.sequence();
                return rep_intpneu.insert(pIntegracaoPneuAfericoes);
            }
        }
    }
}
