/*
 * Hands an XmlIntegracao model to a new repository for insertion, with nothing done before or
 * after.
 */
namespace BLL.Integracao
{
    using Model.Integracao;

    public class XmlIntegracao
    {
        public void inserir(Model.Integracao.XmlIntegracao xmlIntegracao)
        {
            var xmlIntegracaoRepositorio = new DAL.Repositorio.Integracao.XmlIntegracao();
            xmlIntegracaoRepositorio.inserir(xmlIntegracao);
        }
    }
}
