namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result row of the function that lists file exports to process.
    /// </summary>
    public class ExportacaoArquivoBuscaRegistro
    {
    }
}
