/*
 * Reads and writes companies through the inherited repository operations alone.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class Empresa : Repositorio<Model.Empresa>, IDisposable
    {
        public Empresa() : base() { }

        public Empresa(ITransacao trx) : base(trx) { }
    }
}
