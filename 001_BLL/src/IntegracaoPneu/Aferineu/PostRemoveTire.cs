/*
 * Builds the tire-removal payload, which carries only the numeric removal reason.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostRemoveTire
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostRemoveTire GerarPostRemoveTire(int pMotivoRemocaoPneu)
        {
            return new Model.ModelIntegracaoPneu.Aferineu.envPostRemoveTire()
            {

                reason = pMotivoRemocaoPneu
            };
        }
    }
}
