namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Brand of an Aferineu tyre model body, by its external code.
    /// </summary>
    public class envPostTire_ModelsTire_Brand
    {
        public string eid { get; set; }
    }
}
