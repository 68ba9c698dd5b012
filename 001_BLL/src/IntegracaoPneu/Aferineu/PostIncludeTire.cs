/*
 * Builds the tire-inclusion payload from a position number and an inclusion reason, both passed
 * through as given.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostIncludeTire
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostIncludeTire GerarPostIncludeTire(int pPosicao, int pMotivoInclusaoPneu)
        {
            return new Model.ModelIntegracaoPneu.Aferineu.envPostIncludeTire()
            {
                position = pPosicao,
                reason = pMotivoInclusaoPneu
            };
        }
    }
}
