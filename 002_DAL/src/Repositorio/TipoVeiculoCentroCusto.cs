/*
 * Repository for Model.TipoVeiculoCentroCusto that adds nothing beyond the Repositorio
 * constructors.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TipoVeiculoCentroCusto : Repositorio<Model.TipoVeiculoCentroCusto>, IDisposable
    {
        public TipoVeiculoCentroCusto() : base() { }
        public TipoVeiculoCentroCusto(ITransacao trx) : base(trx) { }
    }
}
