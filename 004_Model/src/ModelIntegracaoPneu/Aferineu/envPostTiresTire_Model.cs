namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Model of an Aferineu tyre body, by its external code.
    /// </summary>
    public class envPostTiresTire_Model
    {
        public string eid { get; set; }
    }
}
