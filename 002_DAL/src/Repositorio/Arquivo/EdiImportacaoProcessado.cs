using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    /// <summary>
    /// Outcomes of the runs of the scheduled EDI imports (arquivo.ediimportacaoprocessado).
    /// </summary>
    public class EdiImportacaoProcessado : Repositorio<Model.Arquivo.EdiImportacaoProcessado>, IDisposable
    {
        public EdiImportacaoProcessado() : base() { }

        public EdiImportacaoProcessado(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The database numbers id.
        /// </summary>
        public Model.Arquivo.EdiImportacaoProcessado inserir(Model.Arquivo.EdiImportacaoProcessado processado)
        {
            return insert(processado);
        }

        /// <summary>
        /// True when a file of this name was already processed for the grupo/empresa/filial/unidade
        /// and partner and its record is not deleted (excluido 2).
        /// </summary>
        public bool buscaPorNome(int grupo, int empresa, int filial, int unidade, string cnpjCpfCodigo, string nomeArquivo)
        {
            return getWhere(x => x.grupo == grupo && x.empresa == empresa && x.filial == filial && x.unidade == unidade
                && x.cnpjCpfCodigo == cnpjCpfCodigo && x.nomeArquivo == nomeArquivo && x.excluido == 2).Any();
        }

        /// <summary>
        /// buscaPorNome for the grupo/empresa/filial/unidade and partner of the import.
        /// </summary>
        public bool buscaPorNome(Model.Arquivo.EdiImportacao ediImportacao, string nomeArquivo)
        {
            return buscaPorNome(ediImportacao.grupo, ediImportacao.empresa, ediImportacao.filial, ediImportacao.unidade, ediImportacao.cnpjCpfCodigo, nomeArquivo);
        }

        /// <summary>
        /// Import date of the last run of the schedule; null when it never ran.
        /// </summary>
        public DateTime? buscaUltimaExecuxao(long idEdiImportacaoHorario)
        {
            return getWhere(x => x.idEdiImportacaoHorario == idEdiImportacaoHorario).Max(x => (DateTime?)x.dtImportacao);
        }
    }
}
