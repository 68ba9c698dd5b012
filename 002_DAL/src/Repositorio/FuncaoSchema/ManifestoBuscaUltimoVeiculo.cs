using System;

namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the last trip of a vehicle up to a date.
    /// </summary>
    public class ManifestoBuscaUltimoVeiculo : Funcao
    {
        public ManifestoBuscaUltimoVeiculo(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pVeiculo, DateTime pPeriodo)
        {
            this.nome = "fnc_manifesto_busca_ultimoveiculo";
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pVeiculo, pPeriodo };
        }
    }
}
