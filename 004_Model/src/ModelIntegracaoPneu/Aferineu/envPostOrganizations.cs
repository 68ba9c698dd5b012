namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that registers a branch.
    /// </summary>
    public class envPostOrganizations
    {
        public string name { get; set; }
        public string logo { get; set; }
    }
}
