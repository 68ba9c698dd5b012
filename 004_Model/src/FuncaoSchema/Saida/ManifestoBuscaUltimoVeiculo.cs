namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that finds the last manifest of a vehicle; trajeto is its route code.
    /// </summary>
    public class ManifestoBuscaUltimoVeiculo
    {
        public int trajeto { get; set; }
    }
}
