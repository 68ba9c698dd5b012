/*
 * Reads one automatic EDI record by grupo, empresa and sequencia through the repository.
 */
namespace BLL
{
    public class EdiAutomatico
    {
        public Model.EdiAutomatico busca(int grupo, int empresa, int sequencia)
        {
            return new DAL.Repositorio.EdiAutomatico().get(grupo, empresa, sequencia);
        }
    }
}
