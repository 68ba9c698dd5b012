namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that returns the registrations still to be sent to Intechlog.
    /// </summary>
    public class IntegracaoIntechlog_CadastrosPendenteEnvio : Funcao
    {
        public IntegracaoIntechlog_CadastrosPendenteEnvio()
        {
            this.nome = "manutencao.fnc_integracaointechlog_cadastrospendenteenvio";
            this.parametros = new object[] { };
        }
    }
}
