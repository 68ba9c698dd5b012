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

        /// <summary>
        /// The same with the sequence of the stored XML (0 = the latest) and the kind of XML.
        /// </summary>
        public DocumentoEletronicoExportarXml(int pTipoDocumento, string pChaveAcesso, int pFinalidade, int pSequencia, string pTipoXml)
        {
            this.nome = "fnc_documentoeletronico_exportar_xml";
            this.parametros = new object[] { pTipoDocumento, pChaveAcesso, pFinalidade, pSequencia, pTipoXml };
        }
    }
}
