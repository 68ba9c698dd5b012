namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that returns the data of a driver, customer or supplier to send to
    /// Intechlog.
    /// </summary>
    public class IntegracaoIntechlogProgramacaoMotCliForSelect : Funcao
    {
        public IntegracaoIntechlogProgramacaoMotCliForSelect(int pIdIntegracao)
        {
            this.nome = "manutencao.fnc_integracaointechlog_motorista_cliente_fornecedor_select";
            this.parametros = new object[] { pIdIntegracao };
        }
    }
}
