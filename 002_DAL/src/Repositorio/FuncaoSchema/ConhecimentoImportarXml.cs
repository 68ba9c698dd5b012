namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that imports a freight document (CT-e) from the XML stored under an
    /// access key.
    /// </summary>
    public class ConhecimentoImportarXml : Funcao
    {
        public ConhecimentoImportarXml(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnCodigoUsuario, string pcChaveAcesso, bool pbIgnorarCriticas, bool pbUmCTePorNota, bool pbReutilizarNotas, int? pnCTRCFilial, int? pnCTRCUnidade, int? pnCTRCDiferenciadorNumero, int? pnCTRCSerie, int? pnCTRCNumero, int? pnSequenciaAutomatica)
        {
            this.nome = "fnc_conhecimento_importar_xml";
            this.parametros = new object[] { pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnCodigoUsuario, pcChaveAcesso, pbIgnorarCriticas, pbUmCTePorNota, pbReutilizarNotas, pnCTRCFilial, pnCTRCUnidade, pnCTRCDiferenciadorNumero, pnCTRCSerie, pnCTRCNumero, pnSequenciaAutomatica };
        }
    }
}
