/*
 * Passes LoteExportacaoEdi calls through to the data-layer repository: lookup by group, company
 * and sequence, update, insert, and a per-company sequence query. Each method creates its own
 * repository in a using block and disposes it before returning. The class therefore holds no
 * state, and its methods can be called in any order.
 */
namespace BLL
{
    public class LoteExportacaoEdi
    {
        public Model.LoteExportacaoEdi Select(int pGrupo, int pEmpresa, long pSequencia)
        {
            Model.LoteExportacaoEdi oLoteExportacaoEdi = null;

            using (DAL.Repositorio.LoteExportacaoEdi oDALLoteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi())
            {
                // The null set above is replaced by whatever Buscar returns for the three-part
                // key, which is group, company and the long sequence.
                oLoteExportacaoEdi = oDALLoteExportacaoEdi.Buscar(pGrupo, pEmpresa, pSequencia);
            }

            return oLoteExportacaoEdi;
        }

        public void Atualizar(Model.LoteExportacaoEdi pLoteExportacaoEdi)
        {
            using (DAL.Repositorio.LoteExportacaoEdi DALLoteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi())
            {
                DALLoteExportacaoEdi.Alterar(pLoteExportacaoEdi);
            }
        }

        public Model.LoteExportacaoEdi Incluir(Model.LoteExportacaoEdi pLoteExportacaoEdi)
        {
            using (DAL.Repositorio.LoteExportacaoEdi DALLoteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi())
            {
                return DALLoteExportacaoEdi.Inserir(pLoteExportacaoEdi);
            }
        }

        /// <summary>
        /// Returns the repository's Sequence value for the group and company pair. The repository
        /// is disposed as soon as the value is read.
        /// </summary>
        public int Sequence(int pGrupo, int pEmpresa)
        {
            using (DAL.Repositorio.LoteExportacaoEdi oDALLoteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi())
            {
                return oDALLoteExportacaoEdi.Sequence(pGrupo, pEmpresa);
            }
        }
    }
}
