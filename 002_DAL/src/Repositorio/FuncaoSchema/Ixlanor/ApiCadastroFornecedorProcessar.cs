namespace DAL.Repositorio.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Describes a call that includes, alters or consults a supplier sent as JSON to the document
    /// API.
    /// </summary>
    public class ApiCadastroFornecedorProcessar : Funcao
    {
        public ApiCadastroFornecedorProcessar(string pJsonApi)
        {
            this.nome = "ixlanor.fnc_apicadastrofornecedor_processar";
            this.parametros = new object[] { pJsonApi };
        }
    }
}
