/*
 * Builds the tire-model payload: the model's codigo becomes the name, and the brand is referenced
 * by its external code.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostTireModels
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostTire_Models GerarPostTireModels(Model.ModeloPneu pModeloPneu, string pMarcaPneuCodigoExterno)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTire_Models envPost = new Model.ModelIntegracaoPneu.Aferineu.envPostTire_Models();

            envPost.name = pModeloPneu.codigo;

            envPost.tire_brand = GerarPostTireModelsTire_Brand(pMarcaPneuCodigoExterno);

            return envPost;
        }

        /// <summary>
        /// Returns null instead of an empty object when the brand code is null or empty, so the
        /// payload then carries no brand reference at all.
        /// </summary>
        public Model.ModelIntegracaoPneu.Aferineu.envPostTire_ModelsTire_Brand GerarPostTireModelsTire_Brand(string pMarcaPneuCodigoExterno)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTire_ModelsTire_Brand envModelPostBrand = null;

            if (!string.IsNullOrEmpty(pMarcaPneuCodigoExterno))
            {
                if (envModelPostBrand == null) { envModelPostBrand = new Model.ModelIntegracaoPneu.Aferineu.envPostTire_ModelsTire_Brand(); }
                envModelPostBrand.eid = pMarcaPneuCodigoExterno;
            }

            return envModelPostBrand;
        }
    }
}
