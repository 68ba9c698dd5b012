/*
 * Repository for Model.TipoVeiculo with only constructors; Repositorio does the work.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TipoVeiculo : Repositorio<Model.TipoVeiculo>, IDisposable
    {
        public TipoVeiculo() : base() { }
        public TipoVeiculo(ITransacao trx) : base(trx) { }
    }
}
