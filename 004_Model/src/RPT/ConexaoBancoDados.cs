namespace Model.RPT
{
    /// <summary>
    /// Database a report reads from; porta is text, empty when the server name alone is used.
    /// </summary>
    public class ConexaoBancoDados
    {
        public string servidor { get; set; }
        public string porta { get; set; }
        public string banco { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
    }
}
