namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that lists the service log entries after a given one.
    /// </summary>
    public class InformacoesServicoLog : Funcao
    {
        public InformacoesServicoLog(long pUltimoId)
        {
            this.nome = "manutencao.fnc_informacoesservico_log";
            this.parametros = new object[] { pUltimoId };
        }
    }
}
