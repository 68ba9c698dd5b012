namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result row of the function that lists file exports to process by delivery type.
    /// </summary>
    public class ExportacaoArquivoBuscaRegistroTipoEnvio
    {
    }
}
