/*
 * Passes Pneu calls through to its repository: predicate search, lookup by group, company and fire
 * number, update, insert, and two database-function calls. Each method opens and disposes its own
 * repository, so no state is kept between calls. Only the predicate search logs and rewraps
 * errors; every other method lets repository exceptions reach the caller unchanged.
 */
using Logger;
using Model.FuncaoSchema.Ixlanor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BLL
{
    public class Pneu
    {

        public List<Model.Pneu> Select(Expression<Func<Model.Pneu,bool>> pPredicate)
        {
            try
            {
                using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
                {
                    return repositorio.Select(pPredicate);
                }
            }
            catch (Exception ex)
            {

                // A failure is logged under this instance's type name. It is then replaced by a
                // plain Exception with only the original message, so the caller cannot catch the
                // original exception type or see its stack.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// BUSCAR ELEMENTOS POR ID
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pNumeroFogo"></param>
        /// <returns></returns>
        public Model.Pneu Select(int pGrupo, int pEmpresa, string pNumeroFogo)
        {
            using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
            {
                // The key has three parts: group, company and pNumeroFogo, which is a string. The
                // result for a key with no match is whatever the repository's get returns.
                return repositorio.get(pGrupo, pEmpresa, pNumeroFogo);
            }
        }

        /// <summary>
        /// ATUALIZAR REGISTRO
        /// </summary>
        /// <param name="pPneu"></param>
        public void Atualizar(Model.Pneu pPneu)
        {
            using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
            {
                repositorio.update(pPneu);
            }
        }

        /// <summary>
        /// INCLUIR REGISTRO
        /// </summary>
        /// <param name="pPneu"></param>
        public Model.Pneu Incluir(Model.Pneu pPneu)
        {
            using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
            {
                return repositorio.insert(pPneu);
            }
        }

        #region[funcoes schemas]

        /// <summary>
        /// Executa a Funcao Schema Pneu_Retornar_Posicoes
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pPlaca"></param>
        /// <param name="pIdIntegPneuCfg"></param>
        /// <returns></returns>
        public List<PneuRetornarPosicoes> PneuRetornarPosicoes(int pGrupo, int pEmpresa, string pPlaca, int pIdIntegPneuCfg)
        {
            using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
            {
                // The result is a list of PneuRetornarPosicoes rows for the given group, company,
                // plate and integration configuration id. The repository is disposed once the list
                // has been returned from it.
                return repositorio.PneuRetornarPosicoes(pGrupo, pEmpresa, pPlaca, pIdIntegPneuCfg);
            }
        }

        /// <summary>
        /// Executa a Funcao Schema Integracao_PneuTipoVeiculoPneu_Processar_Json
        /// </summary>
        /// <param name="pnIdIntegPneuTpVeic"></param>
        /// <param name="pcJSON"></param>
        /// <returns></returns>
        public List<IntegracaoPneuTipoVeiculoPneuProcessarJson> IntegracaoPneuTipoVeiculoPneuProcessarJson(int pnIdIntegPneuTpVeic, string pcJSON)
        {
            using (DAL.Repositorio.Pneu repositorio = new DAL.Repositorio.Pneu())
            {
                // pcJSON is passed to the repository as is; nothing here parses or checks it. The
                // rows come back as a list for the given pnIdIntegPneuTpVeic.
                return repositorio.IntegracaoPneuTipoVeiculoPneuProcessarJson(pnIdIntegPneuTpVeic, pcJSON);
            }
        }
        #endregion
    }
}
