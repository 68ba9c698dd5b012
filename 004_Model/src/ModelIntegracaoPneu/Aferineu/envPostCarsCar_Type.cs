namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Vehicle type of an Aferineu vehicle body, by its external code.
    /// </summary>
    public class envPostCarsCar_Type
    {
        public string eid { get; set; }
    }
}
