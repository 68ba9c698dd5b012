/*
 * Finds, updates and inserts Sac_SolicitacaoDownload records; each call opens its own repository
 * with no transaction and disposes it before returning.
 */
using System.Linq;

namespace BLL.Manutencao
{
    public class Sac_SolicitacaoDownload
    {
        public Model.Manutencao.Sac_SolicitacaoDownload buscaPorId(long pIdSolicitacaoDownload)
        {
            var _solicitacaoDownload = (Model.Manutencao.Sac_SolicitacaoDownload)null;

            using (var _solicitacaoDownloadDAO = new DAL.Repositorio.Manutencao.Sac_SolicitacaoDownload())
            {
                // FirstOrDefault runs inside the using block, so the query finishes before
                // disposal and yields null when no record has the id.
                _solicitacaoDownload = _solicitacaoDownloadDAO.getWhere(x => x.id == pIdSolicitacaoDownload).FirstOrDefault();

            }
            return _solicitacaoDownload;
        }

        public void AtualizarRegistro(Model.Manutencao.Sac_SolicitacaoDownload pSolicitacaoDownload)
        {
            using (var _solicitacaoDownloadDAO = new DAL.Repositorio.Manutencao.Sac_SolicitacaoDownload())
            {
                // Writes straight through a fresh repository, outside any transaction.
                _solicitacaoDownloadDAO.update(pSolicitacaoDownload);
            }
        }

        public Model.Manutencao.Sac_SolicitacaoDownload Inserir(Model.Manutencao.Sac_SolicitacaoDownload pSolicitacaoDownload)
        {
            var _solicitacaoDownload = (Model.Manutencao.Sac_SolicitacaoDownload)null;

            using (var _solicitacaoDownloadDAO = new DAL.Repositorio.Manutencao.Sac_SolicitacaoDownload())
            {
                // The method returns what inserir returns, not the argument passed in.
                _solicitacaoDownload = _solicitacaoDownloadDAO.inserir(pSolicitacaoDownload);
                
            }

            return _solicitacaoDownload;
        }
    }
}
