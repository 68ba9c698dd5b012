using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the outcome of each schedule slot per destination.
    /// </summary>
    public class ExportacaoDocumentoDestinoHorarioStatus : Repositorio<Model.ExportacaoDocumentoDestinoHorarioStatus>, IDisposable
    {
        public ExportacaoDocumentoDestinoHorarioStatus() : base() { }

        public ExportacaoDocumentoDestinoHorarioStatus(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Next id of public.exportacaodocumentodestinohorariostatus.
        /// </summary>
        public long sequence()
        {
            return executaFuncao<int>(new DAL.Repositorio.FuncaoSchema.Sequence("public.exportacaodocumentodestinohorariostatus")).FirstOrDefault();
        }

        public Model.ExportacaoDocumentoDestinoHorarioStatus inserir(Model.ExportacaoDocumentoDestinoHorarioStatus status)
        {
            return insert(status);
        }

        /// <summary>
        /// The rows flagged for regeneration (regerar 1), in id order.
        /// </summary>
        public List<Model.ExportacaoDocumentoDestinoHorarioStatus> buscaRegeracao()
        {
            return getWhere(x => x.regerar == 1).OrderBy(x => x.id).ToList();
        }

        /// <summary>
        /// The latest slot run for a schedule; null when none was run.
        /// </summary>
        public DateTime? buscaUltimaExecuxao(long idExportacaoDocumentoHorario)
        {
            return getWhere(x => x.idExportacaoDocumentoHorario_id == idExportacaoDocumentoHorario).Max(x => (DateTime?)x.dtHoraExecucao);
        }

        /// <summary>
        /// The parameter values a status row was generated with, in the order they were stored.
        /// </summary>
        public List<Model.ExportacaoDocumentoDestinoHorarioStatusParametro> buscaParametrosRegeracao(long idExportacaoDocumentoDestinoHorarioStatus)
        {
            return new ExportacaoDocumentoDestinoHorarioStatusParametro(trx).getWhere(x => x.idExPortdoCDeSthorStat_id == idExportacaoDocumentoDestinoHorarioStatus).OrderBy(x => x.id).ToList();
        }
    }
}
