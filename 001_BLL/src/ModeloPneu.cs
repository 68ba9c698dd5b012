/*
 * Passes ModeloPneu calls through to its repository: predicate search, lookup by a string code,
 * update and insert. Each method creates and disposes its own repository, so the class holds no
 * state. Only the predicate search logs and rewraps failures; the other methods let repository
 * exceptions through as they are.
 */
using Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class ModeloPneu
    {

        public List<Model.ModeloPneu> Select(Expression<Func<Model.ModeloPneu,bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.ModeloPneu repositorio = new DAL.Repositorio.ModeloPneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // A failure is logged under the type name. It is then replaced by a plain
                // Exception with just the original message, so a caller cannot catch the original
                // exception type.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pCodigo"></param>
        /// <returns></returns>
        public Model.ModeloPneu Select(string pCodigo)
        {
            using (DAL.Repositorio.ModeloPneu repositorio = new DAL.Repositorio.ModeloPneu())
            {
                // The lookup is by the string code. The result when no row matches is whatever the
                // repository's get returns.
                return repositorio.get(pCodigo);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pModeloPneu"></param>
        public void Atualizar(Model.ModeloPneu pModeloPneu)
        {
            using (DAL.Repositorio.ModeloPneu repositorio = new DAL.Repositorio.ModeloPneu())
            {
                repositorio.update(pModeloPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pModeloPneu"></param>
        public Model.ModeloPneu Incluir(Model.ModeloPneu pModeloPneu)
        {
            using (DAL.Repositorio.ModeloPneu repositorio = new DAL.Repositorio.ModeloPneu())
            {
                return repositorio.insert(pModeloPneu);
            }
        }
    }
}
