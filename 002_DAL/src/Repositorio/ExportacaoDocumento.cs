using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository of the scheduled document exports (public.exportacaodocumento).
    /// </summary>
    public class ExportacaoDocumento : Repositorio<Model.ExportacaoDocumento>, IDisposable
    {
        public ExportacaoDocumento() : base() { }

        public ExportacaoDocumento(ITransacao trx) : base(trx) { }
    }
}
