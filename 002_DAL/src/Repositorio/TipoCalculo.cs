/*
 * Repository for Model.TipoCalculo whose data access all comes from Repositorio.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TipoCalculo : Repositorio<Model.TipoCalculo>, IDisposable
    {
        public TipoCalculo() : base() { }
        public TipoCalculo(ITransacao trx) : base(trx) { }
    }
}
