/*
 * Describes a call to fnc_exporta_registro_ap_154 with five integer keys and a date range, stored
 * in constructor order.
 */
using System;

namespace DAL.Repositorio.FuncaoSchema
{
    public class ExportaRegistroAP154 : Funcao
    {
        public ExportaRegistroAP154(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            execute(pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroDocumento, pDataInicial, pDataFinal);
        }

        private void execute(int pGrupo, int pEmpresa, int pFilial, int pTipoDocumento, int pNumeroDocumento, DateTime pDataInicial, DateTime pDataFinal)
        {
            this.nome = "fnc_exporta_registro_ap_154";
            // The DateTime values go in as given, time part included, and nothing here checks that
            // pDataInicial precedes pDataFinal.
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pTipoDocumento, pNumeroDocumento, pDataInicial, pDataFinal };
        }
    }
}
