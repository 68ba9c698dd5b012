/*
 * Passes ProdutoDistribuicao_Licenca calls through to its repository: predicate search, lookup by
 * numeric id, update and insert. Every method creates its own repository and disposes it before
 * returning, so the class keeps no state. Only the predicate search logs and rewraps errors; the
 * rest let repository exceptions through unchanged.
 */
using Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class ProdutoDistribuicao_Licenca
    {

        public List<Model.ProdutoDistribuicao_Licenca> Select(Expression<Func<Model.ProdutoDistribuicao_Licenca,bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.ProdutoDistribuicao_Licenca repositorio = new DAL.Repositorio.ProdutoDistribuicao_Licenca())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // The failure is logged with this type's name. It is then rethrown as a new
                // Exception with just the message, so the original exception type and its stack do
                // not reach the caller.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <returns></returns>
        public Model.ProdutoDistribuicao_Licenca Select(int pId)
        {
            using (DAL.Repositorio.ProdutoDistribuicao_Licenca repositorio = new DAL.Repositorio.ProdutoDistribuicao_Licenca())
            {
                // The lookup is by numeric id. The result when no row has that id is whatever the
                // repository's get returns.
                return repositorio.get(pId);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pProdutoDistribuicao_Licenca"></param>
        public void Atualizar(Model.ProdutoDistribuicao_Licenca pProdutoDistribuicao_Licenca)
        {
            using (DAL.Repositorio.ProdutoDistribuicao_Licenca repositorio = new DAL.Repositorio.ProdutoDistribuicao_Licenca())
            {
                repositorio.update(pProdutoDistribuicao_Licenca);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pProdutoDistribuicao_Licenca"></param>
        public Model.ProdutoDistribuicao_Licenca Incluir(Model.ProdutoDistribuicao_Licenca pProdutoDistribuicao_Licenca)
        {
            using (DAL.Repositorio.ProdutoDistribuicao_Licenca repositorio = new DAL.Repositorio.ProdutoDistribuicao_Licenca())
            {
                return repositorio.insert(pProdutoDistribuicao_Licenca);
            }
        }
    }
}
