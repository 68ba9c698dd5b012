using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Registered persons and companies; read by key (codigo).
    /// </summary>
    public class Cadastro : Repositorio<Model.Cadastro>, IDisposable
    {
        public Cadastro() : base() { }

        public Cadastro(ITransacao trx) : base(trx) { }
    }
}
