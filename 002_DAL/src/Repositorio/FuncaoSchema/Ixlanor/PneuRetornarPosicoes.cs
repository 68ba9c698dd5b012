/*
 * Builds a call to ixlanor.fnc_pneu_retornar_posicoes with group, company, plate and configuration
 * id. They are bound in that order as @p0 to @p3.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class PneuRetornarPosicoes : Funcao
    {
        public PneuRetornarPosicoes(int pGrupo, int pEmpresa, String pPlaca, int pIdIntegPneuCfg)
        {
            execute(pGrupo, pEmpresa, pPlaca, pIdIntegPneuCfg);
        }

        private void execute(int pGrupo, int pEmpresa, String pPlaca, int pIdIntegPneuCfg)
        {
            nome = @"ixlanor.fnc_pneu_retornar_posicoes";
            parametros = new object[] { pGrupo, pEmpresa, pPlaca, pIdIntegPneuCfg };
        }
    }
}
