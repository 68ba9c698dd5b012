/*
 * Repository for Model.TipoDocumento, relying entirely on Repositorio for data access.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TipoDocumento : Repositorio<Model.TipoDocumento>, IDisposable
    {
        public TipoDocumento() : base() { }
        public TipoDocumento(ITransacao trx) : base(trx) { }
    }
}
