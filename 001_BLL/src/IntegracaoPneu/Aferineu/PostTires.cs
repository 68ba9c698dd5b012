/*
 * Builds the tire payload from a Pneu, the branch's external code and the model's external code.
 * The organization and model are wrapped as objects holding an eid, even when the code is null.
 * The status is derived from whether the tire is assigned to a vehicle. Car, position and grooves
 * are always sent as null.
 */
using Model;
using Model.ModelIntegracaoPneu.Aferineu;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostTires
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostTires GerarPostTires(Model.Pneu pPneu, string cFilialCodigoExterno, string cModeloPneuCodigoExterno)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTires envPost = new Model.ModelIntegracaoPneu.Aferineu.envPostTires();

            // numerofogo is sent as the tire number and dot is copied as is.
            envPost.number = pPneu.numerofogo;
            envPost.organization = GerarPostTiresOrganization(cFilialCodigoExterno);
            envPost.car = null;
            envPost.tire_status = GerarPostTiresTire_Status(pPneu);
            envPost.tire_model = GerarPostTiresTire_Model(cModeloPneuCodigoExterno);
            envPost.position = null;
            envPost.dot = pPneu.dot;
            envPost.grooves = null;

            return envPost;
        }

        public Model.ModelIntegracaoPneu.Aferineu.envPostTiresOrganization GerarPostTiresOrganization(string cFilialCodigoExterno)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTiresOrganization envPostOrg = new Model.ModelIntegracaoPneu.Aferineu.envPostTiresOrganization();

            envPostOrg.eid = cFilialCodigoExterno;

            return envPostOrg;
        }

        /// <summary>
        /// The choice depends only on whether veiculo is null or empty; any non-empty value counts
        /// as mounted.
        /// </summary>
        public Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Status GerarPostTiresTire_Status(Model.Pneu pPneu)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Status envPostTStatus = new Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Status();

            if (string.IsNullOrEmpty(pPneu.veiculo))
            {
                envPostTStatus.eid = "3"; //Em EStoque
            }
            else
            {
                envPostTStatus.eid = "2"; //Em uso
            }

            return envPostTStatus;
        }

        public Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Model GerarPostTiresTire_Model(string cModeloPneuCodigoExterno)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Model envPostTModel = new Model.ModelIntegracaoPneu.Aferineu.envPostTiresTire_Model();

            envPostTModel.eid = cModeloPneuCodigoExterno;

            return envPostTModel;
        }
    }
}
