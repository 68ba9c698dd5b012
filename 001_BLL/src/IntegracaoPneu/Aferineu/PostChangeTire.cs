/*
 * Builds the tire-change payload from two external tire codes and a numeric change reason, copied
 * through unchanged.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostChangeTire
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostChangeTire GerarPostChangeTire(string pCodigoExternoPneu01, string pCodigoExternoPneu02, int pMotivoTrocaPneu)
        {
            return new Model.ModelIntegracaoPneu.Aferineu.envPostChangeTire()
            {
                tire1 = pCodigoExternoPneu01,
                tire2 = pCodigoExternoPneu02,
                reason = pMotivoTrocaPneu
            };
        }
    }
}
