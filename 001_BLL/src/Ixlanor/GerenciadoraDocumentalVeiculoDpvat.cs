/*
 * Reads, updates and inserts the Dpvat records of vehicle document management; each call creates
 * its own repository.
 */
using DAL.Repositorio.Ixlanor;
using Model.Ixlanor;
using System.Linq;

namespace BLL.Ixlanor
{
    public class GerenciadoraDocumentalVeiculoDpvat
    {
        /// <summary>
        /// Looks up by Id and returns the first match, or null when there is none.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat select(long pIdGerenciadoraDocumentalVeiculoDpva)
        {
            var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoDpvat();
            return repositorio.getWhere(x => x.Id == pIdGerenciadoraDocumentalVeiculoDpva).FirstOrDefault();
        }
        /// <summary>
        /// Updates through the repository's updateAll, not alterar, and disposes the repository
        /// when done.
        /// </summary>
        public void Atualizar(Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDpvat)
        {
            using (var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoDpvat())
                repositorio.updateAll(pGerenciadoraDocumentalVeiculoDpvat);
        }

        /// <summary>
        /// Inserts and returns the repository's result, disposing the repository afterwards.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat Incluir(Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDpvat)
        {
            using (var repositorio = new DAL.Repositorio.Ixlanor.GerenciadoraDocumentalVeiculoDpvat())
                return repositorio.inserir(pGerenciadoraDocumentalVeiculoDpvat);
        }
    }
}
