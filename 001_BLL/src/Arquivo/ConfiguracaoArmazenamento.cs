/*
 * Manages storage configuration records with three operations: lookup by id, insert with a
 * sequence-assigned id, and an update of the validated flag and main directory id. Each method
 * uses its own repository in a using block, disposed on return.
 */
namespace BLL.Arquivo {
    using DAL.Repositorio.Arquivo;
    using System.Linq;
    using Repositorio = DAL.Repositorio;
    
    
    public class ConfiguracaoArmazenamento {
        public Model.Arquivo.ConfiguracaoArmazenamento buscaPorId(long configuracaoArmazenamentoId) {
            using (Repositorio.Arquivo.ConfiguracaoArmazenamento client = new Repositorio.Arquivo.ConfiguracaoArmazenamento()) {
                // First record with the given id, or null when none exists.
                return client.getWhere(x => x.id == configuracaoArmazenamentoId).FirstOrDefault();
            }
        }
        
        public Model.Arquivo.ConfiguracaoArmazenamento inserir(Model.Arquivo.ConfiguracaoArmazenamento configuracaoArmazenamento) {
            using (Repositorio.Arquivo.ConfiguracaoArmazenamento client = new Repositorio.Arquivo.ConfiguracaoArmazenamento()) {
                // The sequence value is assigned directly as the id, replacing any id set on the
                // argument before insert.
                configuracaoArmazenamento.id = client.sequence();
                configuracaoArmazenamento = client.inserir(configuracaoArmazenamento);
            }
            return configuracaoArmazenamento;
        }

        /// <summary>
        /// Re-reads the record by id and changes only configuracaovalidada and iddiretorioprincipal
        /// before update. Every other stored field is left as it was.
        /// </summary>
        public void AtualizarConfiguracaoValidada(Model.Arquivo.ConfiguracaoArmazenamento pConfiguracaoArmazenamento)
        {
            using (Repositorio.Arquivo.ConfiguracaoArmazenamento client = new Repositorio.Arquivo.ConfiguracaoArmazenamento())
            {
                Model.Arquivo.ConfiguracaoArmazenamento configuracaoArmazenamento = client.get(pConfiguracaoArmazenamento.id);
                configuracaoArmazenamento.configuracaovalidada = pConfiguracaoArmazenamento.configuracaovalidada;
                configuracaoArmazenamento.iddiretorioprincipal = pConfiguracaoArmazenamento.iddiretorioprincipal;
                client.update(configuracaoArmazenamento);
            }
        }
    }
}
