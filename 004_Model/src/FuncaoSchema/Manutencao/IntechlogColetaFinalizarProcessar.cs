namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that finishes a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaFinalizarProcessar
    {
    }
}
