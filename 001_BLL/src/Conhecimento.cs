/*
 * Finds a bill of lading by its access key through the repository and returns what that lookup
 * gives; the repository is disposed before returning.
 */
namespace BLL
{
    using DAL.Repositorio;

    public class Conhecimento
    {
        public Model.Conhecimento BuscaPorChave(string pChaveCte)
        {
            Model.Conhecimento conhecimento = null;
            using (DAL.Repositorio.Conhecimento repositorioconhecimento = new DAL.Repositorio.Conhecimento())
            {
                conhecimento = repositorioconhecimento.buscarPorChave(pChaveCte);
            }
            return conhecimento;
        }
    }
}
