namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that associates a vehicle with a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaAssociacaoProcessar
    {
    }
}
