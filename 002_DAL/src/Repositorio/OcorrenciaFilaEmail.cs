using DAL.Repositorio.Base;
using Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the occurrence e-mail queue.
    /// </summary>
    public class OcorrenciaFilaEmail : Repositorio<Model.OcorrenciaFilaEmail>, IDisposable
    {
        public OcorrenciaFilaEmail() : base() { }

        public OcorrenciaFilaEmail(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The entries waiting to be built, oldest first; the first fetch of a run
        /// (primeiraExecucao) also takes those left PROCESSANDO by a run that stopped midway.
        /// </summary>
        public List<Model.OcorrenciaFilaEmail> buscaFilaPendente(bool primeiraExecucao)
        {
            return getWhere(x => x.situacaoEmail == SituacaoEmailOcorrenciaFilaEmail.PENDENTE ||
                                 (primeiraExecucao && x.situacaoEmail == SituacaoEmailOcorrenciaFilaEmail.PROCESSANDO))
                .OrderBy(x => x.dtinc).ToList();
        }
    }
}
