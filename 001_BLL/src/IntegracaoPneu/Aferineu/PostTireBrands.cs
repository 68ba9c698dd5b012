/*
 * Builds the tire-brand payload, using the brand's descricao as its name.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostTireBrands
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostTire_Brands GerarPostTireBrands(Model.MarcaPneu pMarcaPneu)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTire_Brands envPost = new Model.ModelIntegracaoPneu.Aferineu.envPostTire_Brands();

            envPost.name = pMarcaPneu.descricao;

            return envPost;
        }
    }
}
