/*
 * Builds a call to ixlanor.fnc_consulta_ipvadpvat with four arguments. The renavam code, due date
 * and two indicator integers are bound as @p0 to @p3.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    public class ConsultaIpvaDpvat : Funcao
    {
        public ConsultaIpvaDpvat(String pCodigoRenavam, DateTime pVencimento, int pIndicadorIpvaDpvat, int pIndicadorIpvaParcela)
        {
            execute(pCodigoRenavam, pVencimento, pIndicadorIpvaDpvat, pIndicadorIpvaParcela);
        }

        private void execute(String pCodigoRenavam, DateTime pVencimento, int pIndicadorIpvaDpvat, int pIndicadorIpvaParcela)
        {
            nome = @"ixlanor.fnc_consulta_ipvadpvat";
            // pVencimento is a non-nullable DateTime, so it is never sent as DBNull.
            parametros = new object[] { pCodigoRenavam, pVencimento, pIndicadorIpvaDpvat, pIndicadorIpvaParcela };
        }
    }
}
