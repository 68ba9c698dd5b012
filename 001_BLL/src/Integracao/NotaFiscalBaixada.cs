/*
 * Inserts NotaFiscalBaixada records and finds one by access key, each call through a new
 * repository.
 */
namespace BLL.Integracao
{
    using System.Linq;

    public class NotaFiscalBaixada
    {
        public void inserir(Model.Integracao.NotaFiscalBaixada notaFiscalBaixada)
        {
            var notaFiscalBaixadaRepositorio = new DAL.Repositorio.Integracao.NotaFiscalBaixada();
            notaFiscalBaixadaRepositorio.inserir(notaFiscalBaixada);
        }

        public Model.Integracao.NotaFiscalBaixada buscarPorChave(string chaveAcesso)
        {
            var repositorio = new DAL.Repositorio.Integracao.NotaFiscalBaixada();
            // Matches the exact key and returns the first hit, or null when none is stored.
            return repositorio.getWhere(x => x.chaveAcesso == chaveAcesso).FirstOrDefault();
        }
    }
}
