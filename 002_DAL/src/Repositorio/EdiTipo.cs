using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// EDI types; read by key (grupo, empresa, codigo).
    /// </summary>
    public class EdiTipo : Repositorio<Model.EdiTipo>, IDisposable
    {
        public EdiTipo() : base() { }

        public EdiTipo(ITransacao trx) : base(trx) { }
    }
}
