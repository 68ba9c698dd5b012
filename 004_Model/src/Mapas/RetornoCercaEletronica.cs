namespace Model.Mapas
{
    /// <summary>
    /// Points of the road route of a fence as JSON, or the error of the look-up.
    /// </summary>
    public class RetornoCercaEletronica
    {
        public bool erro { get; set; }
        public string mensagemErro { get; set; }
        public string pontos { get; set; }
    }
}
