using System;

namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that associates the vehicle, trailers and driver with a pickup and stores
    /// the event.
    /// </summary>
    public class IntechlogColetaAssociacaoProcessar : Funcao
    {
        public IntechlogColetaAssociacaoProcessar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pMotorista, int pAcao, DateTime pDataEmissao)
        {
            this.nome = "manutencao.fnc_intechlogcoleta_associacao_processar";
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pMotorista, pAcao, pDataEmissao };
        }
    }
}
