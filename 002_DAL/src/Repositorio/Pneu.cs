/*
 * Tire repository offering a predicate query returned as a list and two database function calls.
 * The first call takes grupo, empresa, placa and an integration configuration id. The second takes
 * an integration id and a JSON string. Both function calls swallow exceptions: they log the error
 * and return null. Callers must therefore check for null as well as for an empty list.
 */
using DAL.Repositorio.Base;
using Model;
using Model.FuncaoSchema.Ixlanor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace DAL.Repositorio
{
    public class Pneu : Repositorio<Model.Pneu>, IDisposable
    {
        public Pneu() { }
        public Pneu(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Runs the predicate through getWhere and materializes it at once, so the query executes
        /// here rather than when the caller enumerates.
        /// </summary>
        public List<Model.Pneu> Select(Expression<Func<Model.Pneu, bool>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        public List<PneuRetornarPosicoes> PneuRetornarPosicoes(int pGrupo, int pEmpresa, string pPlaca, int pIdIntegPneuCfg)
        {
            List<PneuRetornarPosicoes> retorno = null;
            // Parameters are collected up front but written to the debug log only after the
            // function returns. On failure only the exception is logged, without these parameters.
            StringBuilder mensagemLog = new StringBuilder();
            mensagemLog.AppendFormat("pGrupo {0}, ", pGrupo);
            mensagemLog.AppendFormat("pEmpresa {0}, ", pEmpresa);
            mensagemLog.AppendFormat("pPlaca {0}, ", pPlaca);
            mensagemLog.AppendFormat("pIdIntegPneuCfg {0}, ", pIdIntegPneuCfg);
            try
            {
                retorno = executaFuncao<PneuRetornarPosicoes>(new FuncaoSchema.Ixlanor.PneuRetornarPosicoes(pGrupo, pEmpresa, pPlaca, pIdIntegPneuCfg));
                Logger.Logger.debug(this.ToString(), "PneuRetornarPosicoes " + mensagemLog.ToString());
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }

            return retorno;
        }

        public List<IntegracaoPneuTipoVeiculoPneuProcessarJson> IntegracaoPneuTipoVeiculoPneuProcessarJson(int pnIdIntegPneuTpVeic, string pcJSON)
        {
            List<IntegracaoPneuTipoVeiculoPneuProcessarJson> retorno = null;
            StringBuilder mensagemLog = new StringBuilder();
            mensagemLog.AppendFormat("pnIdIntegPneuTpVeic {0}, ", pnIdIntegPneuTpVeic);
            // The whole JSON string goes into the debug message, so large payloads make long log
            // entries.
            mensagemLog.AppendFormat("pcJSON {0}, ", pcJSON);
            try
            {
                retorno = executaFuncao<IntegracaoPneuTipoVeiculoPneuProcessarJson>(new FuncaoSchema.Ixlanor.IntegracaoPneuTipoVeiculoPneuProcessarJson(pnIdIntegPneuTpVeic, pcJSON));
                Logger.Logger.debug(this.ToString(), "IntegracaoPneuTipoVeiculoPneuProcessarJson " + mensagemLog.ToString());
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }

            return retorno;
        }

    }
}
