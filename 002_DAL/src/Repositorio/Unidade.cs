/*
 * Repository for Model.Unidade that adds nothing beyond the Repositorio constructors.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class Unidade : Repositorio<Model.Unidade>, IDisposable
    {
        public Unidade() : base() { }
        public Unidade(ITransacao trx) : base(trx) { }

    }
}
