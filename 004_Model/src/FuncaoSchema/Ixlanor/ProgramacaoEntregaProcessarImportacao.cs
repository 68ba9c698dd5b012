namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_programacaoentrega_processar_importacao.
    /// </summary>
    public class ProgramacaoEntregaProcessarImportacao
    {
    }
}
