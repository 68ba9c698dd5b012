namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of the function that reads the driver, customer or supplier of a partner integration
    /// log: the log id, action and link, and the registration it names.
    /// </summary>
    public class IntegracaoIntechlogMotCliForSelect
    {
        public long id { get; set; }
        public int acao { get; set; }
        public int vinculo { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string nome { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
    }
}
