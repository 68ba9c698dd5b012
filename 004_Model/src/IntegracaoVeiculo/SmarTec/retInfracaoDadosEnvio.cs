namespace Model.IntegracaoVeiculo.SmarTec
{
    /// <summary>
    /// Query of traffic fines sent to Smartec; DataPesquisa is dd/MM/yyyy.
    /// </summary>
    public class retInfracaoDadosEnvio
    {
        public string Renavam { get; set; }
        public string Ait { get; set; }
        public string Cnh { get; set; }
        public string Nome { get; set; }
        public string DataPesquisa { get; set; }
        public string Tipo { get; set; }
        public string Token { get; set; }
    }
}
