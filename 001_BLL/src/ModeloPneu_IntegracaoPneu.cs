/*
 * Passes ModeloPneu_IntegracaoPneu calls through to its repository: predicate search, lookup by
 * numeric id, update and insert. Every method opens and disposes its own repository. Insert
 * differs from the plain ModeloPneu class because it assigns the id from the repository's sequence
 * before inserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL
{
    public class ModeloPneu_IntegracaoPneu
    {
        public List<Model.ModeloPneu_IntegracaoPneu> Select(Expression<Func<Model.ModeloPneu_IntegracaoPneu, bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.ModeloPneu_IntegracaoPneu repositorio = new DAL.Repositorio.ModeloPneu_IntegracaoPneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // The failure is logged with the type name. It is then rethrown as a fresh
                // Exception that keeps only the message, so the caller sees neither the original
                // exception type nor its stack.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Model.ModeloPneu_IntegracaoPneu Select(int pId)
        {
            using (DAL.Repositorio.ModeloPneu_IntegracaoPneu repositorio = new DAL.Repositorio.ModeloPneu_IntegracaoPneu())
            {
                return repositorio.get(pId);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pModeloPneuIntegracaoPneu"></param>
        public void Atualizar(Model.ModeloPneu_IntegracaoPneu pModeloPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.ModeloPneu_IntegracaoPneu repositorio = new DAL.Repositorio.ModeloPneu_IntegracaoPneu())
            {
                repositorio.update(pModeloPneuIntegracaoPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pModeloPneuIntegracaoPneu"></param>
        public Model.ModeloPneu_IntegracaoPneu Incluir(Model.ModeloPneu_IntegracaoPneu pModeloPneuIntegracaoPneu)
        {
            using (DAL.Repositorio.ModeloPneu_IntegracaoPneu repositorio = new DAL.Repositorio.ModeloPneu_IntegracaoPneu())
            {
                // sequence() is called on the same repository that then inserts the row. Any id
                // already on the object is overwritten, and the caller's object holds the new id
                // after the call.
                pModeloPneuIntegracaoPneu.id = repositorio.sequence();
                return repositorio.insert(pModeloPneuIntegracaoPneu);
            }
        }
    }
}
