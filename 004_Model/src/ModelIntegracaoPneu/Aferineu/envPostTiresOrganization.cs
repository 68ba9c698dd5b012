namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Branch of an Aferineu tyre body, by its external code.
    /// </summary>
    public class envPostTiresOrganization
    {
        public string eid { get; set; }
    }
}
