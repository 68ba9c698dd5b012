using DAL.Repositorio.Base;
using Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Scheduled runs of the automatic EDI generations (public.ediautomaticolog).
    /// </summary>
    public class EdiAutomaticoLog : Repositorio<Model.EdiAutomaticoLog>, IDisposable
    {
        public EdiAutomaticoLog() : base() { }

        public EdiAutomaticoLog(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Pending runs whose time has come, oldest first.
        /// </summary>
        public List<Model.EdiAutomaticoLog> buscarProgramacao()
        {
            DateTime agora = DateTime.Now;
            return getWhere(x => x.situacaoArquivo == SituacaoArquivoEdiAutomatico.Pendente && x.dtProgramacao <= agora)
                .OrderBy(x => x.dtProgramacao).ThenBy(x => x.sequenciaProgramacao).ToList();
        }

        /// <summary>
        /// Every pending run, also those scheduled for later, oldest first.
        /// </summary>
        public List<Model.EdiAutomaticoLog> buscarProgramacaoPendente()
        {
            return getWhere(x => x.situacaoArquivo == SituacaoArquivoEdiAutomatico.Pendente)
                .OrderBy(x => x.dtProgramacao).ThenBy(x => x.sequenciaProgramacao).ToList();
        }
    }
}
