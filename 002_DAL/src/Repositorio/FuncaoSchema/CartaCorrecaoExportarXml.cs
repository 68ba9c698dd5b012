namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the XML of the carta de correção of a document.
    /// </summary>
    public class CartaCorrecaoExportarXml : Funcao
    {
        public CartaCorrecaoExportarXml(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pNumeroSequencia)
        {
            this.nome = "fnc_cartacorrecao_exportar_xml";
            this.parametros = new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pNumeroSequencia };
        }
    }
}
