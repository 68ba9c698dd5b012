namespace Model.IntegracaoVeiculo.SmarTec
{
    /// <summary>
    /// Result of a vehicle integration run: erro with the messages joined one per line.
    /// </summary>
    public class retIntegracaoVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
