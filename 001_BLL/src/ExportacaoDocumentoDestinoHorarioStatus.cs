/*
 * Returns the last execution time stored for a schedule id, and falls back to the current local
 * time when the repository returns null.
 */
using System;
using DAL.Repositorio;

namespace BLL
{
    public class ExportacaoDocumentoDestinoHorarioStatus
    {
        public DateTime buscaUltimaExecuxao(long idHorario)
        {
            DateTime? data = new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus().buscaUltimaExecuxao(idHorario);
            return (data == null) ? DateTime.Now : (DateTime)data;
        }
    }
}
