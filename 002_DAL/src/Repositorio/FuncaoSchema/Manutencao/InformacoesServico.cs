namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Describes a call that lists the active services of this installation.
    /// </summary>
    public class InformacoesServico : Funcao
    {
        public InformacoesServico()
        {
            this.nome = "manutencao.fnc_informacoesservico";
            this.parametros = new object[] { };
        }
    }
}
