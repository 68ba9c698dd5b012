/*
 * Looks up registry entries by code and bills of lading by access key, and forwards a
 * supplier-registration JSON string to the database. Each call opens and disposes its own
 * repository.
 */
namespace BLL
{
    using System.Linq;
    using DrateVio.Helpers;
    using Util;
    using DAL;
    using DAL.Repositorio;

    public class Cadastro
    {
        
        /// <summary>
        /// Returns the first entry whose codigo equals pCodigo, or null.
        /// </summary>
        public Model.Cadastro BuscarPorCodigo(string pCodigo)
        {
            Model.Cadastro cadastro = null;
            using (DAL.Repositorio.Cadastro repositorioCadastro = new DAL.Repositorio.Cadastro())
            {
                cadastro = repositorioCadastro.getWhere(x => x.codigo == pCodigo).FirstOrDefault();
            }
            return cadastro;
        }

        /// <summary>
        /// Uses the Conhecimento repository, not the Cadastro one; BLL.Conhecimento.BuscaPorChave
        /// makes the same call.
        /// </summary>
        public Model.Conhecimento BuscaPorChave(string pChaveCte)
        {
            Model.Conhecimento conhecimento = null;
            using (DAL.Repositorio.Conhecimento repositorioConhecimento = new DAL.Repositorio.Conhecimento())
            {
                conhecimento = repositorioConhecimento.buscarPorChave(pChaveCte);
            }
            return conhecimento;
        }

        /// <summary>
        /// The JSON text is passed through unparsed, and the repository result is returned as is.
        /// </summary>
        public Model.FuncaoSchema.Ixlanor.ApiCadastroFornecedorProcessar ApiCadastroFornecedor(string pJsonApi)
        {
            Model.FuncaoSchema.Ixlanor.ApiCadastroFornecedorProcessar apiCadastroFornecedorProcessar = null;
            using (DAL.Repositorio.Cadastro repositorioCadastro = new DAL.Repositorio.Cadastro())
            {
                apiCadastroFornecedorProcessar = repositorioCadastro.ApiCadastroFornecedor(pJsonApi); 
            }
            return apiCadastroFornecedorProcessar;
        }
    }
}
