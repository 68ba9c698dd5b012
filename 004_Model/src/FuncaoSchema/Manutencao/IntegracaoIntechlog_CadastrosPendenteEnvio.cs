namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result row of the function listing registrations still to send to the partner integration.
    /// </summary>
    public class IntegracaoIntechlog_CadastrosPendenteEnvio
    {
    }
}
