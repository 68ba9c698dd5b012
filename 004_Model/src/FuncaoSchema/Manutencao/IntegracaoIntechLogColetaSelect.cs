namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the collection order of a partner integration log.
    /// </summary>
    public class IntegracaoIntechLogColetaSelect
    {
    }
}
