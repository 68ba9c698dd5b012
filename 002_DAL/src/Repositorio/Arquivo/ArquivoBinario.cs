using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Arquivo
{
    public class ArquivoBinario : Repositorio<Model.Arquivo.ArquivoBinario>, IDisposable
    {
        public ArquivoBinario() : base() { }

        public ArquivoBinario(ITransacao trx) : base(trx) { }

        public Model.Arquivo.ArquivoBinario inserir(Model.Arquivo.ArquivoBinario arquivoBinario)
        {
            return insert(arquivoBinario);
        }

        /// <summary>
        /// The stored file with that id; null when there is none.
        /// </summary>
        public Model.Arquivo.ArquivoBinario buscaPorId(long id)
        {
            return get(id);
        }

        /// <summary>
        /// Next id of arquivo.arquivobinario.
        /// </summary>
        public long sequence()
        {
            return executaFuncao<int>(new DAL.Repositorio.FuncaoSchema.Sequence("arquivo.arquivobinario")).FirstOrDefault();
        }

        /// <summary>
        /// Files of the documents of the download request identificadorDownload.
        /// </summary>
        public List<Model.FuncaoSchema.Manutencao.SacSolicitacaoDownloadBuscaDocumento> BuscaDocumentodownload(string identificadorDownload)
        {
            return executaFuncao<Model.FuncaoSchema.Manutencao.SacSolicitacaoDownloadBuscaDocumento>(new DAL.Repositorio.FuncaoSchema.Manutencao.SacSolicitacaoDownloadBuscaDocumento(identificadorDownload));
        }

        /// <summary>
        /// Stamps the proof-of-delivery date on the invoices of the document.
        /// </summary>
        public List<Model.FuncaoSchema.Saida.DocumentoNotaFiscalProcessarComprovanteDigital> AtualizaDtComprovanteDigital(int pUsuario, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.DocumentoNotaFiscalProcessarComprovanteDigital>(new DAL.Repositorio.FuncaoSchema.Ixlanor.DocumentoNotaFiscalProcessarComprovanteDigital(pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero));
        }
    }
}
