/*
 * Looks up, by invoice access key, the invoice linked to one bill of lading identified by its
 * seven-part key.
 */
namespace BLL
{
    using Model.FuncaoSchema.Saida;
    public class Conhecimento_NotaFiscal
    {
        /// <summary>
        /// The arguments go unchanged to the repository method of the same name, and its result is
        /// returned after the repository is disposed.
        /// </summary>
        public Model.Conhecimento_notafiscal BuscaNotaPkConhecimentoChaveAcessoNF(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadornumero, int pSerie, int pNumero, string pChaveAcessoNF)
        {
            Model.Conhecimento_notafiscal conhecimento_notafiscal = null;
            using (DAL.Repositorio.conhecimento_notafiscal repositorioconhecimento_notafiscal = new DAL.Repositorio.conhecimento_notafiscal())
            {
                conhecimento_notafiscal = repositorioconhecimento_notafiscal.BuscaNotaPkConhecimentoChaveAcessoNF(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, pChaveAcessoNF);
            }
            return conhecimento_notafiscal;
        }
    }
}
