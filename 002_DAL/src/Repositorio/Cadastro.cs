/*
 * Reads and writes registered persons, and hands a supplier JSON document to a database function.
 * It returns that function's first result row, or null when the function gives none.
 */
using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    public class Cadastro : Repositorio<Model.Cadastro>, IDisposable
    {
        public Cadastro() : base() { }

        /// <summary>
        /// Shares the caller's ITransacao with the base repository.
        /// </summary>
        public Cadastro(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Includes, alters or consults the supplier sent as JSON (Model.ApiDocumento.Cadastro.JsonApiCadastroFornecedor).
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ApiCadastroFornecedorProcessar ApiCadastroFornecedor(string pJsonApi)
        {
            return executaFuncao<Model.FuncaoSchema.Ixlanor.ApiCadastroFornecedorProcessar>(new FuncaoSchema.Ixlanor.ApiCadastroFornecedorProcessar(pJsonApi)).FirstOrDefault();
        }
    }
}
