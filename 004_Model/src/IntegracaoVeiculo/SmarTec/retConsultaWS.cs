namespace Model.IntegracaoVeiculo.SmarTec
{
    /// <summary>
    /// Result of one call of the Smartec web service: the JSON sent and received.
    /// </summary>
    public class retConsultaWS
    {
        public bool Erro { get; set; }
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRetorno { get; set; }
    }
}
