using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;
using Model.Enums;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Queue of pre-exports (arquivo.preexportacaoarquivo).
    /// </summary>
    public class PreExportacaoArquivo : Repositorio<Model.Arquivo.PreExportacaoArquivo>, IDisposable
    {
        public PreExportacaoArquivo() : base() { }

        public PreExportacaoArquivo(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Pre-exports still to generate: neither Gerando, Gerado nor ProblemaGeracao. On the first
        /// run after a start, those left Gerando by an interrupted run come too.
        /// </summary>
        public List<Model.Arquivo.PreExportacaoArquivo> buscaFilaPendente(bool primeiraExecucao)
        {
            return getWhere(x => x.situacao != SituacaoPreDocumento.Gerado
                              && x.situacao != SituacaoPreDocumento.ProblemaGeracao
                              && (primeiraExecucao || x.situacao != SituacaoPreDocumento.Gerando)).ToList();
        }

        /// <summary>
        /// True while the pre-export has a document not yet Gerado.
        /// </summary>
        public bool verificaFila(long idPreExportacaoArquivo)
        {
            return trx.getContext().Set<Model.Arquivo.PreExportacaoArquivoComposicao>()
                      .Any(x => x.idPreExportacaoArquivo == idPreExportacaoArquivo && x.situacao != SituacaoPreDocumento.Gerado);
        }
    }
}
