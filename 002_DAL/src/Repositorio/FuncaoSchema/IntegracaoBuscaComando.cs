namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that lists the pending commands of a NorveTor client.
    /// </summary>
    public class IntegracaoBuscaComando : Funcao
    {
        public IntegracaoBuscaComando(long pIdCliente)
        {
            this.nome = "public.fnc_integracao_buscacomando";
            this.parametros = new object[] { pIdCliente };
        }
    }
}
