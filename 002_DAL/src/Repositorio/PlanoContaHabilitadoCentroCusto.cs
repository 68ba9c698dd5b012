/*
 * Repository for Model.PlanoContaHabilitadoCentroCusto that adds no members, relying wholly on the
 * generic Repositorio base.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class PlanoContaHabilitadoCentroCusto : Repositorio<Model.PlanoContaHabilitadoCentroCusto>, IDisposable
    {
        public PlanoContaHabilitadoCentroCusto() { }
        public PlanoContaHabilitadoCentroCusto(ITransacao trx) : base(trx) { }
    }
}
