namespace Logger.Util
{
    /// <summary>
    /// A registered service: its code in manutencao.gerenciamentoservico and its name.
    /// </summary>
    public class Service
    {
        public int codigo { get; set; }
        public string nome { get; set; }
    }
}
