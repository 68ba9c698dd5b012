namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the driver, customer or supplier of a partner integration log.
    /// </summary>
    public class IntegracaoIntechlogMotCliForSelect
    {
    }
}
