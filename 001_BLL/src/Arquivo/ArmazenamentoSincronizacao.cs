/*
 * Wraps the sync-storage repository with four operations: lookup by id, insert with an id taken
 * from a sequence, update of the status fields, and delete. Each method opens its own repository
 * in a using block, so calls share no state and the repository is disposed before the method
 * returns.
 */
namespace BLL.Arquivo {
    using DAL.Repositorio.Arquivo;
    using System.Linq;
    using Repositorio = DAL.Repositorio;
    
    
    public class ArmazenamentoSincronizacao {
        /// <summary>
        /// Returns the first record whose id matches, or null when none matches, via
        /// FirstOrDefault.
        /// </summary>
        public Model.Arquivo.ArmazenamentoSincronizacao buscaPorId(long armazenamentoSincronizacaoId) {
            using (Repositorio.Arquivo.ArmazenamentoSincronizacao client = new Repositorio.Arquivo.ArmazenamentoSincronizacao()) {
                return client.getWhere(x => x.id == armazenamentoSincronizacaoId).FirstOrDefault();
            }
        }
        
        public Model.Arquivo.ArmazenamentoSincronizacao inserir(Model.Arquivo.ArmazenamentoSincronizacao armazenamentoSincronizacao) {
            using (Repositorio.Arquivo.ArmazenamentoSincronizacao client = new Repositorio.Arquivo.ArmazenamentoSincronizacao()) {
                // The repository sequence supplies the id, cast to long. It overwrites any id
                // already set on the argument.
                armazenamentoSincronizacao.id = (long)client.sequence();
                armazenamentoSincronizacao = client.inserir(armazenamentoSincronizacao);
            }
            return armazenamentoSincronizacao;
        }
        
        /// <summary>
        /// Loads the stored row by id and copies only situacao, mensagemretorno and dtprocessamento
        /// from the argument. Other stored columns keep their values, and other fields on the
        /// argument are ignored.
        /// </summary>
        public void AtualizarSituacaoRegistro(Model.Arquivo.ArmazenamentoSincronizacao pArmazenamentoSincronizacao) {
            using (Repositorio.Arquivo.ArmazenamentoSincronizacao client = new Repositorio.Arquivo.ArmazenamentoSincronizacao()) {
                Model.Arquivo.ArmazenamentoSincronizacao armazenamentoSincronizacao = client.get(pArmazenamentoSincronizacao.id);
                armazenamentoSincronizacao.situacao = pArmazenamentoSincronizacao.situacao;
                armazenamentoSincronizacao.mensagemretorno = pArmazenamentoSincronizacao.mensagemretorno;
                armazenamentoSincronizacao.dtprocessamento = pArmazenamentoSincronizacao.dtprocessamento;
                client.update(armazenamentoSincronizacao);
            }
        }
        
        /// <summary>
        /// Only the argument's id is used. The row is re-read by that id, and the loaded instance
        /// is what gets passed to delete.
        /// </summary>
        public void ExcluirRegistro(Model.Arquivo.ArmazenamentoSincronizacao pArmazenamentoSincronizacao) {
            using (Repositorio.Arquivo.ArmazenamentoSincronizacao client = new Repositorio.Arquivo.ArmazenamentoSincronizacao()) {
                Model.Arquivo.ArmazenamentoSincronizacao armazenamentoSincronizacao = client.get(pArmazenamentoSincronizacao.id);
                client.delete(armazenamentoSincronizacao);
            }
        }
    }
}
