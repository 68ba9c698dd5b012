namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that passes a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaPassarProcessar
    {
    }
}
