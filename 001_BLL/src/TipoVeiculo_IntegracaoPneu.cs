/*
 * Passes queries, updates and inserts for TipoVeiculo_IntegracaoPneu records from the business
 * layer to the matching DAL repository. Each method opens its own repository in a using block and
 * disposes it before returning, so no repository state is kept between calls. Only the predicate
 * query logs and rewraps failures; the other methods let repository exceptions through unchanged.
 */
using DAL.Repositorio;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class TipoVeiculo_IntegracaoPneu
	{
        public List<Model.TipoVeiculo_IntegracaoPneu> Select(Expression<Func<Model.TipoVeiculo_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (var repTipoVeiculoIntegracaoPneu = new DAL.Repositorio.TipoVeiculo_IntegracaoPneu())
                    return repTipoVeiculoIntegracaoPneu.Select(pPredicate);
            }
            catch (Exception ex)
            {
                // ToString() is not overridden, so the log entry is tagged with this class's full
                // type name.
                Logger.Logger.error(ToString(), ex);
                // The new Exception keeps only the message; the original exception is not attached
                // as an inner exception.
                throw new Exception(ex.Message);
            }
        }

        public Model.TipoVeiculo_IntegracaoPneu Select(int pId)
        {
            using (var repTipoVeiculoIntegracaoPneu = new DAL.Repositorio.TipoVeiculo_IntegracaoPneu())
                return repTipoVeiculoIntegracaoPneu.get(pId);
        }

        public void Atualizar(Model.TipoVeiculo_IntegracaoPneu pIntegracaoPneuTpVeic)
        {
            using (var repTipoVeiculoIntegracaoPneu = new DAL.Repositorio.TipoVeiculo_IntegracaoPneu())
                repTipoVeiculoIntegracaoPneu.update(pIntegracaoPneuTpVeic);
        }

        public Model.TipoVeiculo_IntegracaoPneu Incluir(Model.TipoVeiculo_IntegracaoPneu pTipoVeiculoIntegracaoPneu)
        {
            using (var repTipoVeiculoIntegracaoPneu = new DAL.Repositorio.TipoVeiculo_IntegracaoPneu())
            {
                // The id comes from the repository sequence before the insert, so any id the
                // caller set is overwritten.
                pTipoVeiculoIntegracaoPneu.id = repTipoVeiculoIntegracaoPneu.sequence();
                return repTipoVeiculoIntegracaoPneu.insert(pTipoVeiculoIntegracaoPneu);
            }
        }
    }
}
