namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Status of an Aferineu tyre body: "2" in use, "3" in stock.
    /// </summary>
    public class envPostTiresTire_Status
    {
        public string eid { get; set; }
    }
}
