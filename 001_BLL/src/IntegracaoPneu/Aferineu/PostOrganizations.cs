/*
 * Builds the organization payload from a branch: its apelido becomes the name, and logo is always
 * sent as null.
 */
using Model;

namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostOrganizations
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostOrganizations GerarPostOrganizations(Model.Filial pFilial)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostOrganizations envPost = new Model.ModelIntegracaoPneu.Aferineu.envPostOrganizations();

            envPost.name = pFilial.apelido;
            envPost.logo = null;

            return envPost;
        }
    }
}
