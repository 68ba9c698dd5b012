/*
 * Passes LoteExportacaoEdiLog lookup, update and insert through to its repository. Every method
 * opens and disposes its own repository, so no state is shared between calls.
 */
namespace BLL
{
    public class LoteExportacaoEdiLog
    {
        public Model.LoteExportacaoEdiLog Select(int pGrupo, int pEmpresa, long pSequencia, int pSequenciaLog)
        {
            Model.LoteExportacaoEdiLog oLoteExportacaoEdiLog = null;

            using (DAL.Repositorio.LoteExportacaoEdiLog oDALLoteExportacaoEdiLog = new DAL.Repositorio.LoteExportacaoEdiLog())
            {
                // The key has four parts: the batch's group, company and sequence plus the log's
                // own sequence. The result is whatever Buscar returns for that combination.
                oLoteExportacaoEdiLog = oDALLoteExportacaoEdiLog.Buscar(pGrupo, pEmpresa, pSequencia, pSequenciaLog);
            }

            return oLoteExportacaoEdiLog;
        }

        public void Atualizar(Model.LoteExportacaoEdiLog pLoteExportacaoEdiLog)
        {
            using (DAL.Repositorio.LoteExportacaoEdiLog DALLoteExportacaoEdiLog = new DAL.Repositorio.LoteExportacaoEdiLog())
            {
                DALLoteExportacaoEdiLog.Alterar(pLoteExportacaoEdiLog);
            }
        }

        public Model.LoteExportacaoEdiLog Incluir(Model.LoteExportacaoEdiLog pLoteExportacaoEdiLog)
        {
            using (DAL.Repositorio.LoteExportacaoEdiLog DALLoteExportacaoEdiLog = new DAL.Repositorio.LoteExportacaoEdiLog())
            {
                return DALLoteExportacaoEdiLog.Inserir(pLoteExportacaoEdiLog);
            }
        }
    }
}
