/*
 * Business-layer operations for Filial_IntegracaoPneu records: a predicate query, a lookup by id,
 * an update and an insert. Each call opens its own repository inside a using block, so the
 * repository is disposed when the call returns. Only the predicate query catches exceptions. The
 * others let repository exceptions reach the caller unchanged.
 */
using DAL.Repositorio;
using Model;
using System;
using System.Collections.Generic;
using DAL.Repositorio.FuncaoSchema;
using System.Linq.Expressions;


namespace BLL
{
    
    public class Filial_IntegracaoPneu
    {

        public List<Model.Filial_IntegracaoPneu> Select(Expression<Func<Model.Filial_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.Filial_IntegracaoPneu _Filial_IntegracaoPneu = new DAL.Repositorio.Filial_IntegracaoPneu())
                {
                    return _Filial_IntegracaoPneu.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.error(ToString(), ex);
                // The failure is logged, then rethrown as a plain Exception holding only the
                // message, which drops the original type and stack trace.
                throw new Exception(ex.Message);
            }
        }

        public Model.Filial_IntegracaoPneu Select(int pId)
        {
            using (DAL.Repositorio.Filial_IntegracaoPneu _Filial_IntegracaoPneu = new DAL.Repositorio.Filial_IntegracaoPneu())
            {
                return _Filial_IntegracaoPneu.get(pId);
            }
        }

        public void Atualizar(Model.Filial_IntegracaoPneu pFilialIntegracaoPneu)
        {
            using (DAL.Repositorio.Filial_IntegracaoPneu _Filial_IntegracaoPneu = new DAL.Repositorio.Filial_IntegracaoPneu())
                _Filial_IntegracaoPneu.update(pFilialIntegracaoPneu);
        }

        public Model.Filial_IntegracaoPneu Incluir(Model.Filial_IntegracaoPneu pFilialIntegracaoPneu)
        {
            using (DAL.Repositorio.Filial_IntegracaoPneu _Filial_IntegracaoPneu = new DAL.Repositorio.Filial_IntegracaoPneu())
            {
                // Any id set by the caller is overwritten with the next sequence value before the
                // insert, and the object returned by the insert is passed back.
                pFilialIntegracaoPneu.id = _Filial_IntegracaoPneu.sequence();
                return _Filial_IntegracaoPneu.insert(pFilialIntegracaoPneu); 
            }
        }

    }
}
