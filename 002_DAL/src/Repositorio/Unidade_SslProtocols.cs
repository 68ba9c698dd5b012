/*
 * Repository for Model.Unidade_SslProtocols; all of its data access comes from Repositorio.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class Unidade_SslProtocols : Repositorio<Model.Unidade_SslProtocols>, IDisposable
    {
        public Unidade_SslProtocols() : base() { }
        public Unidade_SslProtocols(ITransacao trx) : base(trx) { }

    }
}
