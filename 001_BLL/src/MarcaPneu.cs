/*
 * Passes MarcaPneu calls through to its repository: predicate search, lookup by a string code,
 * update and insert. Each method opens and disposes its own repository. Only the predicate search
 * catches errors; the other methods let repository exceptions reach the caller unchanged.
 */
using Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class MarcaPneu
    {

        public List<Model.MarcaPneu> Select(Expression<Func<Model.MarcaPneu,bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.MarcaPneu repositorio = new DAL.Repositorio.MarcaPneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // A failure is logged under this instance's type name. It is then replaced by a
                // plain Exception that carries only the original message, so callers cannot catch
                // the original exception type and lose its stack.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pCodigo"></param>
        /// <returns></returns>
        public Model.MarcaPneu Select(string pCodigo)
        {
            using (DAL.Repositorio.MarcaPneu repositorio = new DAL.Repositorio.MarcaPneu())
            {
                // The lookup is by string code. The result for a code with no match is whatever
                // the repository's get returns.
                return repositorio.get(pCodigo);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pMarcaPneu"></param>
        public void Atualizar(Model.MarcaPneu pMarcaPneu)
        {
            using (DAL.Repositorio.MarcaPneu repositorio = new DAL.Repositorio.MarcaPneu())
            {
                repositorio.update(pMarcaPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pMarcaPneu"></param>
        public Model.MarcaPneu Incluir(Model.MarcaPneu pMarcaPneu)
        {
            using (DAL.Repositorio.MarcaPneu repositorio = new DAL.Repositorio.MarcaPneu())
            {
                return repositorio.insert(pMarcaPneu);
            }
        }
    }
}
