namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result row of the function listing registrations still to send to the partner integration:
    /// the kind of log (veiculo or motorista_cliente_fornecedor), its id, the plate or
    /// CNPJ/CPF/code, and the action.
    /// </summary>
    public class IntegracaoIntechlog_CadastrosPendenteEnvio
    {
        public string tipocadastro { get; set; }
        public long id { get; set; }
        public string codigo { get; set; }
        public int acao { get; set; }
    }
}
