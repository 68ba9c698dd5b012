namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that carries out a pickup and stores the event.
    /// </summary>
    public class IntechlogColetaRealizarProcessar
    {
    }
}
