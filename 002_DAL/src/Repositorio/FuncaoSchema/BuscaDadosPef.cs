namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the default electronic freight payment data of a document.
    /// </summary>
    public class BuscaDadosPef : Funcao
    {
        public BuscaDadosPef(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int? pSerie, int pNumero)
        {
            this.nome = "fnc_busca_dados_pef";
            this.parametros = new object[] { pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero };
        }
    }
}
