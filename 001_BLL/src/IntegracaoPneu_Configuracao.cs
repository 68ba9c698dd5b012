/*
 * Reads and updates IntegracaoPneu_Configuracao records through its DAL repository, using one
 * disposable repository per call, and offers no insert. If the predicate Select fails, the error
 * is logged under the class's type name and thrown again as a plain Exception with the same
 * message; Select by id and Atualizar catch nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class IntegracaoPneu_Configuracao
    {
        public List<Model.IntegracaoPneu_Configuracao> Select(Expression<Func<Model.IntegracaoPneu_Configuracao, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.IntegracaoPneu_Configuracao rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Configuracao())
                    return rep_intpneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }
        public Model.IntegracaoPneu_Configuracao Select(int pId)
        {
            using (DAL.Repositorio.IntegracaoPneu_Configuracao rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Configuracao())
                return rep_intpneu.get(pId);
        }
        public void Atualizar(Model.IntegracaoPneu_Configuracao pIntegracaoPneu_Cfg)
        {
            using (DAL.Repositorio.IntegracaoPneu_Configuracao rep_intpneu = new DAL.Repositorio.IntegracaoPneu_Configuracao())
                rep_intpneu.update(pIntegracaoPneu_Cfg);
        }
    }
}
