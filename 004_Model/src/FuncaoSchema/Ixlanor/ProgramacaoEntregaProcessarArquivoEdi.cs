namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_programacaoentrega_processar_arquivoedi.
    /// </summary>
    public class ProgramacaoEntregaProcessarArquivoEdi
    {
    }
}
