/*
 * Passes MarcaPneu_IntegracaoPneu calls through to its repository: predicate search, lookup by
 * numeric id, update and insert. Every method opens and disposes its own repository, so no state
 * is kept between calls. Unlike MarcaPneu, insert first fills the id from the repository's
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class MarcaPneu_IntegracaoPneu
    {
        public List<Model.MarcaPneu_IntegracaoPneu> Select(Expression<Func<Model.MarcaPneu_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.MarcaPneu_IntegracaoPneu repositorio = new DAL.Repositorio.MarcaPneu_IntegracaoPneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // The error is logged with this type's name. It is then rethrown as a new
                // Exception holding only the message, so the original exception type and stack do
                // not reach the caller.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Model.MarcaPneu_IntegracaoPneu Select(int pId)
        {
            using (DAL.Repositorio.MarcaPneu_IntegracaoPneu repositorio = new DAL.Repositorio.MarcaPneu_IntegracaoPneu())
            {
                return repositorio.get(pId);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pMarcaPneuIntegracaoPneu"></param>
        public void Atualizar(Model.MarcaPneu_IntegracaoPneu pMarcaPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.MarcaPneu_IntegracaoPneu repositorio = new DAL.Repositorio.MarcaPneu_IntegracaoPneu())
            {
                repositorio.update(pMarcaPneuIntegracaoPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pMarcaPneuIntegracaoPneu"></param>
        public Model.MarcaPneu_IntegracaoPneu Incluir(Model.MarcaPneu_IntegracaoPneu pMarcaPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.MarcaPneu_IntegracaoPneu repositorio = new DAL.Repositorio.MarcaPneu_IntegracaoPneu())
            {
                // The id comes from sequence() on the same repository instance just before the
                // insert. Any id the caller set is overwritten, and the object passed in keeps the
                // new id after the call.
                pMarcaPneuIntegracaoPneu.id = repositorio.sequence();
                return repositorio.insert(pMarcaPneuIntegracaoPneu);
            }
        }
    }
}
