namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that returns the data of a loading schedule to send to Intechlog.
    /// </summary>
    public class IntegracaoIntechlogProgramacaoEmbarqueSelect : Funcao, Base.FuncaoBase<Model.FuncaoSchema.Manutencao.IntegracaoIntechLogProgramacaoEmbarqueSelect>
    {
        public IntegracaoIntechlogProgramacaoEmbarqueSelect(int pIdIntegracaoProgramacaoEmbarque)
        {
            this.nome = "manutencao.fnc_integracaointechlog_programacaoembarque_select";
            this.parametros = new object[] { pIdIntegracaoProgramacaoEmbarque };
        }
    }
}
