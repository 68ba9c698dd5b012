/*
 * Describes a call to fnc_integracaokn_query_glvoucher_interface with group, company, branch, a
 * document number string and a date range.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema
{
    public class IntegracaoknQueryGLVoucherInterface : Funcao
    {
        public IntegracaoknQueryGLVoucherInterface(int pGrupo, int pEmpresa, int pFilial, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            execute(pGrupo, pEmpresa, pFilial, pNumeroDocumento, pDataInicial, pDataFinal);
        }

        private void execute(int pGrupo, int pEmpresa, int pFilial, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {

            this.nome = "fnc_integracaokn_query_glvoucher_interface";
            // The six values are stored in the same order the constructor receives them.
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pNumeroDocumento, pDataInicial, pDataFinal };
        }
    }
}
