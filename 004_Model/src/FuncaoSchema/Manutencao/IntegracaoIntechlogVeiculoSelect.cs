namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the vehicle of a partner integration log.
    /// </summary>
    public class IntegracaoIntechlogVeiculoSelect
    {
    }
}
