namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the XML of an electronic document by its access key.
    /// </summary>
    public class DocumentoEletronicoExportarXml : Funcao
    {
        public DocumentoEletronicoExportarXml(int pTipoDocumento, string pChaveAcesso, int pFinalidade)
        {
            this.nome = "fnc_documentoeletronico_exportar_xml";
            this.parametros = new object[] { pTipoDocumento, pChaveAcesso, pFinalidade };
        }
    }
}
