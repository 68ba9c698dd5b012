namespace Model.IntegracaoVeiculo.SmarTec
{
    /// <summary>
    /// One traffic fine of the Smartec reply, or an error when IdErro is set (with Message).
    /// Dates are dd/MM/yyyy and values use the Brazilian format.
    /// </summary>
    public class retImportarInfracao
    {
        public int? IdErro { get; set; }
        public string Message { get; set; }
        public string placa { get; set; }
        public string renavam { get; set; }
        public string data_infracao { get; set; }
        public string hora_infracao { get; set; }
        public string vencimento_infracao { get; set; }
        public string codigo_infracao { get; set; }
        public string descricao { get; set; }
        public string valor_a_pagar { get; set; }
        public string valor_com_desconto { get; set; }
        public string desconto_perdido { get; set; }
        public string local_infracao { get; set; }
        public string municipio { get; set; }
        public string guia { get; set; }
        public string ait { get; set; }
        public string codigo_orgao { get; set; }
        public string boleto { get; set; }
    }
}
