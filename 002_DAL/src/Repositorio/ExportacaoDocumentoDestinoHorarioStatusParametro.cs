/*
 * Stores the parameter values kept with each status row. Inserting returns the entity that the
 * base repository gives back.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the parameter values kept with each status row.
    /// </summary>
    public class ExportacaoDocumentoDestinoHorarioStatusParametro : Repositorio<Model.ExportacaoDocumentoDestinoHorarioStatusParametro>, IDisposable
    {
        public ExportacaoDocumentoDestinoHorarioStatusParametro() : base() { }

        public ExportacaoDocumentoDestinoHorarioStatusParametro(ITransacao trx) : base(trx) { }

        /// <summary>
        /// This method sets no field itself, so the link to the status row must already be on the
        /// entity.
        /// </summary>
        public Model.ExportacaoDocumentoDestinoHorarioStatusParametro inserir(Model.ExportacaoDocumentoDestinoHorarioStatusParametro parametro)
        {
            return insert(parametro);
        }
    }
}
