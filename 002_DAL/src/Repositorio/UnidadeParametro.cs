/*
 * Repository for Model.UnidadeParametro; all of its data access comes from Repositorio.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class UnidadeParametro : Repositorio<Model.UnidadeParametro>, IDisposable
    {
        public UnidadeParametro() : base() { }
        public UnidadeParametro(ITransacao trx) : base(trx) { }

    }
}
