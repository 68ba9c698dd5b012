using System;

namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that finishes a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaFinalizarProcessar : Funcao
    {
        public IntechlogColetaFinalizarProcessar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime pDataEmissao)
        {
            this.nome = "manutencao.fnc_intechlogcoleta_finalizar_processar";
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao };
        }
    }
}
