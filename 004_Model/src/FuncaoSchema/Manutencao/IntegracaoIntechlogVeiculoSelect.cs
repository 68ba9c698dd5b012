namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the vehicle of a partner integration log: the log id and
    /// action, and the vehicle it names.
    /// </summary>
    public class IntegracaoIntechlogVeiculoSelect
    {
        public long id { get; set; }
        public int acao { get; set; }
        public string placa { get; set; }
        public string codigorenavam { get; set; }
        public string numerofrota { get; set; }
        public int tipoveiculo { get; set; }
        public string proprietario { get; set; }
    }
}
