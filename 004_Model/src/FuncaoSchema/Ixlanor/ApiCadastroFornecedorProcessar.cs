namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of the function that stores a supplier sent to the document API.
    /// </summary>
    public class ApiCadastroFornecedorProcessar
    {
    }
}
