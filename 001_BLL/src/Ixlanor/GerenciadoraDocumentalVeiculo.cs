/*
 * Reads, updates and inserts vehicle document-management records through their repository, with a
 * new repository opened for each call.
 */
using DAL.Repositorio.Ixlanor;
using Model.Ixlanor;
using System.Linq;

namespace BLL.Ixlanor
{
    public class GerenciadoraDocumentalVeiculo
    {
        /// <summary>
        /// Returns the first record with the given Id, or null when none matches.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculo select(long pIdGerenciadoraDocumentalVeiculo)
        {
            var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculo();
            return repositorio.getWhere(x => x.Id == pIdGerenciadoraDocumentalVeiculo).FirstOrDefault();
        }
        public void Atualizar(Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo)
        {
            // The repository is disposed after alterar, so each update uses its own short-lived
            // instance.
            using (var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculo())
                repositorio.alterar(pGerenciadoraDocumentalVeiculo);
        }

        /// <summary>
        /// Returns the object given back by the repository's inserir.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculo Incluir(Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo)
        {
            using (var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculo())
                return repositorio.inserir(pGerenciadoraDocumentalVeiculo);
        }
    }
}
