namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that lists the pending commands of a NorveTor client.
    /// </summary>
    public class IntegracaoBuscaComando
    {
        public long id { get; set; }
        public int tipoComando { get; set; }
        public string comando { get; set; }
    }
}
