namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that returns the data of a pickup to send to Intechlog.
    /// </summary>
    public class IntegracaoIntechlogColetaSelect : Funcao
    {
        public IntegracaoIntechlogColetaSelect(int pIdIntegracaoColeta)
        {
            this.nome = "manutencao.fnc_integracaointechlog_coleta_select";
            this.parametros = new object[] { pIdIntegracaoColeta };
        }
    }
}
