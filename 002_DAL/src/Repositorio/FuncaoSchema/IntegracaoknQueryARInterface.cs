/*
 * Describes a call to fnc_integracaokn_query_ar_interface, filtered by company keys, document
 * type, a system string, a document number and a date range.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema
{
    public class IntegracaoknQueryARInterface : Funcao
    {
        public IntegracaoknQueryARInterface(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, string pSistema, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal, string pPagarReceberCancelados)
        {
            execute(pGrupo, pEmpresa, pFilial, pTipoDocumento, pSistema, pNumeroDocumento, pDataInicial, pDataFinal, pPagarReceberCancelados);
        }

        private void execute(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, string pSistema, string pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal, string pPagarReceberCancelados)
        {

            this.nome = "fnc_integracaokn_query_ar_interface";
            // Holds nine values in constructor order; pNumeroDocumento is a string here, and
            // pPagarReceberCancelados is passed through without parsing.
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pTipoDocumento, pSistema, pNumeroDocumento, pDataInicial, pDataFinal, pPagarReceberCancelados };
        }
    }
}
