/*
 * Repository for Model.Usuario that adds nothing beyond the Repositorio constructors.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class Usuario : Repositorio<Model.Usuario>, IDisposable
    {
        public Usuario() : base() { }
        public Usuario(ITransacao trx) : base(trx) { }

    }
}
