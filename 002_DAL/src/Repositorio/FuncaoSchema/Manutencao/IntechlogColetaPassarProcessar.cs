using System;

namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that passes a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaPassarProcessar : Funcao
    {
        public IntechlogColetaPassarProcessar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime pDataEmissao)
        {
            this.nome = "manutencao.fnc_intechlogcoleta_passar_processar";
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pDataEmissao };
        }
    }
}
