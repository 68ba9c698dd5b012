/*
 * Sends Veiculo_IntegracaoPneu reads, updates and inserts from the business layer to its DAL
 * repository. Each call creates a fresh repository and disposes it on return, so calls share
 * nothing. Failures in the predicate query are logged and rethrown as a plain Exception with the
 * same message. Errors from get, update and insert reach the caller as thrown.
 */
using DAL.Repositorio;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class Veiculo_IntegracaoPneu
    {
        public List<Model.Veiculo_IntegracaoPneu> Select(Expression<Func<Model.Veiculo_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (var repVeiculoIntegracaoPneu = new DAL.Repositorio.Veiculo_IntegracaoPneu())
                    return repVeiculoIntegracaoPneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(ToString(), ex);
                // The rethrow keeps only the message, and the inner exception is not attached.
                throw new Exception(ex.Message);
            }
        }

        public Model.Veiculo_IntegracaoPneu Select(int pId)
        {
            using (var repVeiculoIntegracaoPneu = new DAL.Repositorio.Veiculo_IntegracaoPneu())
                return repVeiculoIntegracaoPneu.get(pId);
        }

        public void Atualizar(Model.Veiculo_IntegracaoPneu pIntegracaoPneuTpVeic)
        {
            using (var repVeiculoIntegracaoPneu = new DAL.Repositorio.Veiculo_IntegracaoPneu())
                repVeiculoIntegracaoPneu.update(pIntegracaoPneuTpVeic);
        }

        public Model.Veiculo_IntegracaoPneu Incluir(Model.Veiculo_IntegracaoPneu pVeiculoIntegracaoPneu)
        {
            using (var repVeiculoIntegracaoPneu = new DAL.Repositorio.Veiculo_IntegracaoPneu())
            {
                // The sequence value must be assigned before insert so the written record carries
                // its new id.
                pVeiculoIntegracaoPneu.id = repVeiculoIntegracaoPneu.sequence();
                return repVeiculoIntegracaoPneu.insert(pVeiculoIntegracaoPneu);
            }
        }
    }
}
