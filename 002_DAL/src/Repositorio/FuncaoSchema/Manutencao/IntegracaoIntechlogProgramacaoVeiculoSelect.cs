namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that returns the data of a vehicle to send to Intechlog.
    /// </summary>
    public class IntegracaoIntechlogProgramacaoVeiculoSelect : Funcao
    {
        public IntegracaoIntechlogProgramacaoVeiculoSelect(int pIdIntegracao)
        {
            this.nome = "manutencao.fnc_integracaointechlog_veiculo_select";
            this.parametros = new object[] { pIdIntegracao };
        }
    }
}
