using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;
using Model.Enums;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Documents of a pre-export (arquivo.preexportacaoarquivocomposicao) and the stored XML they
    /// send.
    /// </summary>
    public class PreExportacaoArquivoComposicao : Repositorio<Model.Arquivo.PreExportacaoArquivoComposicao>, IDisposable
    {
        public PreExportacaoArquivoComposicao() : base() { }

        public PreExportacaoArquivoComposicao(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Documents of the pre-export not yet Gerado.
        /// </summary>
        public List<Model.Arquivo.PreExportacaoArquivoComposicao> buscaFilaPendente(long idPreExportacaoArquivo)
        {
            return getWhere(x => x.idPreExportacaoArquivo == idPreExportacaoArquivo && x.situacao != SituacaoPreDocumento.Gerado).ToList();
        }

        /// <summary>
        /// Documents of the pre-export already Gerado.
        /// </summary>
        public List<Model.Arquivo.PreExportacaoArquivoComposicao> buscaFilaGerada(long idPreExportacaoArquivo)
        {
            return getWhere(x => x.idPreExportacaoArquivo == idPreExportacaoArquivo && x.situacao == SituacaoPreDocumento.Gerado).ToList();
        }

        /// <summary>
        /// Stored XML of an electronic document by type and access key; null when there is none.
        /// </summary>
        public Model.FuncaoSchema.Saida.DocumentoEletronicoExportarXml buscaXML(int tipoDocumento, string chaveAcesso, int finalidade, int sequencia, string tipoXml)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.DocumentoEletronicoExportarXml>(new FuncaoSchema.DocumentoEletronicoExportarXml(tipoDocumento, chaveAcesso, finalidade, sequencia, tipoXml)).FirstOrDefault();
        }

        /// <summary>
        /// Stored XML of the carta de correção of a document; null when there is none.
        /// </summary>
        public Model.FuncaoSchema.Saida.CartaCorrecaoExportarXml CartaCorrecaoBuscaXML(int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int numeroSequencia)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.CartaCorrecaoExportarXml>(new FuncaoSchema.CartaCorrecaoExportarXml(grupo, empresa, filial, unidade, diferenciadorNumero, numeroSequencia)).FirstOrDefault();
        }
    }
}
