using System.Linq;

namespace BLL.Integracao
{
    /// <summary>
    /// Read access to the web service addresses of the integration registrations.
    /// </summary>
    public class Url
    {
        /// <summary>
        /// Returns the address of the integration registration, or null when it has none.
        /// </summary>
        public Model.Integracao.Url buscarPorCadastroIntegracao(long idCadastroIntegracao)
        {
            Model.Integracao.Url retorno = null;
            using (var repositorio = new DAL.Repositorio.Integracao.Url())
            {
                retorno = repositorio.getWhere(x => x.idCadastroIntegracao_id == idCadastroIntegracao).FirstOrDefault();
            }

            return retorno;
        }
    }
}
