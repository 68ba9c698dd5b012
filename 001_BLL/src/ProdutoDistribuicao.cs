/*
 * Passes ProdutoDistribuicao calls through to its repository: predicate search, lookup by numeric
 * id, update and insert. Each method opens and disposes its own repository, so no state survives
 * between calls. Only the predicate search catches failures; the other methods pass repository
 * exceptions on unchanged.
 */
using Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class ProdutoDistribuicao
    {

        public List<Model.ProdutoDistribuicao> Select(Expression<Func<Model.ProdutoDistribuicao,bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.ProdutoDistribuicao repositorio = new DAL.Repositorio.ProdutoDistribuicao())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // A failure is logged under the type name. It is then replaced by a plain
                // Exception carrying only its message, so callers cannot catch the original
                // exception type and do not get its stack.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Model.ProdutoDistribuicao Select(int pId)
        {
            using (DAL.Repositorio.ProdutoDistribuicao repositorio = new DAL.Repositorio.ProdutoDistribuicao())
            {
                // Looks the row up by numeric id. The result for an id with no match is whatever
                // the repository's get returns.
                return repositorio.get(pId);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pProdutoDistribuicao"></param>
        public void Atualizar(Model.ProdutoDistribuicao pProdutoDistribuicao)
        {
            using (DAL.Repositorio.ProdutoDistribuicao repositorio = new DAL.Repositorio.ProdutoDistribuicao())
            {
                repositorio.update(pProdutoDistribuicao);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pProdutoDistribuicao"></param>
        public Model.ProdutoDistribuicao Incluir(Model.ProdutoDistribuicao pProdutoDistribuicao)
        {
            using (DAL.Repositorio.ProdutoDistribuicao repositorio = new DAL.Repositorio.ProdutoDistribuicao())
            {
                return repositorio.insert(pProdutoDistribuicao);
            }
        }
    }
}
