/*
 * Repository for registered services that adds only its two constructors to the base repository.
 */
using Logger.DAL.Repositorio.Base;
using System;

namespace Logger.DAL.Repositorio
{
    public class GerenciamentoServico : Repositorio<global::Logger.Model.GerenciamentoServico>, IDisposable
    {
        public GerenciamentoServico() : base() { }

        public GerenciamentoServico(Base.ITransacao trx) : base(trx) { }
    }
}
