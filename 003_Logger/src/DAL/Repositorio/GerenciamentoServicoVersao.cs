/*
 * Repository for installed service versions. inserir fills in the key and the inclusion time
 * before inserting the row.
 */
using Logger.DAL.Repositorio.Base;
using System;

namespace Logger.DAL.Repositorio
{
    public class GerenciamentoServicoVersao : Repositorio<global::Logger.Model.GerenciamentoServicoVersao>, IDisposable
    {
        public GerenciamentoServicoVersao() : base() { }

        public GerenciamentoServicoVersao(Base.ITransacao trx) : base(trx) { }

        /// <summary>
        /// Records a version of the service under a new key from fnc_sequence.
        /// </summary>
        public global::Logger.Model.GerenciamentoServicoVersao inserir(global::Logger.Model.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            // Any sequencia the caller set is replaced with the next value of the
            // gerenciamentoservico_versao sequence in manutencao.
            gerenciamentoServicoVersao.sequencia = sequence("gerenciamentoservico_versao", "manutencao");
            // DateTime.MinValue is the default of an unset DateTime, so only a dtinc the caller
            // gave is kept.
            if (gerenciamentoServicoVersao.dtinc == DateTime.MinValue)
                gerenciamentoServicoVersao.dtinc = DateTime.Now;
            return insert(gerenciamentoServicoVersao);
        }
    }
}
