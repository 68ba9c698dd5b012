/*
 * Reads and writes binary file records through the file repository. It supports lookups by id, by
 * group and company, by a seven-field document key and by download identifier. It also inserts
 * with sequence ids, updates storage fields, deletes, and passes through a receipt-date routine.
 * Every method creates its repository in a using block and disposes it before returning, so calls
 * are independent. Single lookups return the first match or null. List methods return a new list,
 * which is empty when the repository yields nothing.
 */
namespace BLL.Arquivo {
    using DAL.Repositorio.Arquivo;
    using System.Collections.Generic;
    using System.Linq;
    using Repositorio = DAL.Repositorio;
    
    
    public class ArquivoBinario {
        public Model.Arquivo.ArquivoBinario buscaPorId(long arquivoBinarioId) {
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario()) {
                return repo.getWhere(x => x.id == arquivoBinarioId).FirstOrDefault();
            }
        }
        
        public Model.Arquivo.ArquivoBinario buscaLogoEmpresa(long grupo, long empresa) {
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario()) {
                // Matches group and company with file type id 3. If several rows match, the one
                // returned depends on the order the repository yields them.
                return repo.getWhere(x => x.grupo == grupo && x.empresa == empresa && x.tipoArquivo_id == 3).FirstOrDefault();
            }
        }
        
        public Model.Arquivo.ArquivoBinario inserir(Model.Arquivo.ArquivoBinario arquivoBinario) {
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario()) {
                // The id comes from the repository sequence and replaces any id on the argument.
                // The caller gets the object returned by the repository's inserir.
                arquivoBinario.id = (long)repo.sequence();
                arquivoBinario = repo.inserir(arquivoBinario);
            }
            return arquivoBinario;
        }
        
        /// <summary>
        /// Returns the first record matching grupo, empresa, filial, unidade, diferenciadorNumero,
        /// serie and numeroSequencia with file type id 1, or null.
        /// </summary>
        public Model.Arquivo.ArquivoBinario buscaDACTEConhecimento(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, int numero) {
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario()) {
                return repo.getWhere(x => x.grupo == grupo && x.empresa == empresa && x.filial == filial && x.unidade == unidade && x.diferenciadorNumero == diferenciadorNumero && x.serie == serie && x.numeroSequencia == numero && x.tipoArquivo_id == 1).FirstOrDefault();
            }
        }
        
        /// <summary>
        /// Builds new ArquivoBinario objects carrying only content, name, extension and size from
        /// each repository row, with size cast to a nullable long. Other fields, such as id, stay
        /// at their defaults.
        /// </summary>
        public List<Model.Arquivo.ArquivoBinario> BuscaDocumentodownload(string identificadorDownload) {
            List<Model.Arquivo.ArquivoBinario> fileInfoDownloadList = new List<Model.Arquivo.ArquivoBinario>();
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario()) {
                foreach (var item in repo.BuscaDocumentodownload(identificadorDownload)) {
                    fileInfoDownloadList.Add(new Model.Arquivo.ArquivoBinario() {
                        conteudoArquivo = item.conteudoarquivo, 
                        nomeArquivo = item.nomearquivo, 
                        extensao = item.extensao, 
                        tamanho = (long?)item.tamanho
                    });
                }
            }
            return fileInfoDownloadList;
        }

        /// <summary>
        /// Re-reads the record by id and overwrites only tipoarmazenamento,
        /// idconfiguracaoarmazenamento, conteudoArquivo and caminhoarmazenamento. The content is
        /// copied as given, including null.
        /// </summary>
        public void AtualizarConfiguracaoArmazenamento(Model.Arquivo.ArquivoBinario pArquivoBinario)
        {
            using (Repositorio.Arquivo.ArquivoBinario client = new Repositorio.Arquivo.ArquivoBinario())
            {
                Model.Arquivo.ArquivoBinario arquivoBinario = client.get(pArquivoBinario.id);
                arquivoBinario.tipoarmazenamento = pArquivoBinario.tipoarmazenamento;
                arquivoBinario.idconfiguracaoarmazenamento = pArquivoBinario.idconfiguracaoarmazenamento;
                
                arquivoBinario.conteudoArquivo = pArquivoBinario.conteudoArquivo;
                arquivoBinario.caminhoarmazenamento = pArquivoBinario.caminhoarmazenamento;                
                client.update(arquivoBinario);
            }
        }

        /// <summary>
        /// Takes only an id, loads that record and passes the loaded instance to delete.
        /// </summary>
        public void ExcluirRegistro(long pId)
        {
            using (Repositorio.Arquivo.ArquivoBinario client = new Repositorio.Arquivo.ArquivoBinario())
            {
                Model.Arquivo.ArquivoBinario arquivoBinario = client.get(pId);
                client.delete(arquivoBinario);
            }
        }

		/// <summary>
		/// Forwards all nine arguments to the repository routine of the same name. Each returned
		/// item is copied into a new list, so the result is fully built before the repository is
		/// disposed.
		/// </summary>
		public List<Model.FuncaoSchema.Saida.DocumentoNotaFiscalProcessarComprovanteDigital> AtualizaDtComprovanteDigital(int pUsuario
            , int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
            List<Model.FuncaoSchema.Saida.DocumentoNotaFiscalProcessarComprovanteDigital> retorno = new List<Model.FuncaoSchema.Saida.DocumentoNotaFiscalProcessarComprovanteDigital>();
            
            using (Repositorio.Arquivo.ArquivoBinario repo = new Repositorio.Arquivo.ArquivoBinario())
            {
                foreach (var item in repo.AtualizaDtComprovanteDigital(pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero))
                    retorno.Add(item);
            }

            return retorno;
        }
    }
}
