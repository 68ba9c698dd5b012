/*
 * Passes Pneu_IntegracaoPneu calls through to its repository: predicate search, lookup by numeric
 * id, update and insert. Every method creates and disposes its own repository. Insert takes the
 * new id from the repository's sequence before writing the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class Pneu_IntegracaoPneu
    {
        public List<Model.Pneu_IntegracaoPneu> Select(Expression<Func<Model.Pneu_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.Pneu_IntegracaoPneu repositorio = new DAL.Repositorio.Pneu_IntegracaoPneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // The error is logged with this type's name. It is then rethrown as a new
                // Exception that holds only the message, so the original exception type and stack
                // are not passed on.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Model.Pneu_IntegracaoPneu Select(int pId)
        {
            using (DAL.Repositorio.Pneu_IntegracaoPneu repositorio = new DAL.Repositorio.Pneu_IntegracaoPneu())
            {
                return repositorio.get(pId);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pPneuIntegracaoPneu"></param>
        public void Atualizar(Model.Pneu_IntegracaoPneu pPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.Pneu_IntegracaoPneu repositorio = new DAL.Repositorio.Pneu_IntegracaoPneu())
            {
                repositorio.update(pPneuIntegracaoPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pPneuIntegracaoPneu"></param>
        public Model.Pneu_IntegracaoPneu Incluir(Model.Pneu_IntegracaoPneu pPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.Pneu_IntegracaoPneu repositorio = new DAL.Repositorio.Pneu_IntegracaoPneu())
            {
                // The id is filled from sequence() on the same repository just before the insert.
                // Any id the caller set is discarded, and the object passed in carries the new id
                // afterwards.
                pPneuIntegracaoPneu.id = repositorio.sequence();
                return repositorio.insert(pPneuIntegracaoPneu);
            }
        }
    }
}
