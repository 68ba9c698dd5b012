using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the schedules of the document exports.
    /// </summary>
    public class ExportacaoDocumentoHorario : Repositorio<Model.ExportacaoDocumentoHorario>, IDisposable
    {
        public ExportacaoDocumentoHorario() : base() { }

        public ExportacaoDocumentoHorario(ITransacao trx) : base(trx) { }
    }
}
