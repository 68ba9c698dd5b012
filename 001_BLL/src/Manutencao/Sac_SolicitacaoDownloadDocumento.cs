/*
 * Lists the documents of one Sac download request, ordered by id ascending.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL.Manutencao
{
    public class Sac_SolicitacaoDownloadDocumento
    {
        public List<Model.Manutencao.Sac_SolicitacaoDownloadDocumento> buscaPorIdSolicitacaoDownload(long pIdSolicitacaoDownload)
        {
            var _solicitacaoDownload = (List<Model.Manutencao.Sac_SolicitacaoDownloadDocumento>)null;

            using (var _solicitacaoDownloadDAO = new DAL.Repositorio.Manutencao.Sac_SolicitacaoDownloadDocumento())
            {
                // ToList materialises the ordered query before the repository is disposed; a
                // request with no documents gives an empty list.
                _solicitacaoDownload = _solicitacaoDownloadDAO.getWhere(x => x.idsolicitacao == pIdSolicitacaoDownload).OrderBy(x => x.id).ToList();

            }
            return _solicitacaoDownload;
        }
    }
}
