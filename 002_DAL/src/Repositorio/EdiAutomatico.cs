using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Automatic EDI generations; read by key (grupo, empresa, sequencia).
    /// </summary>
    public class EdiAutomatico : Repositorio<Model.EdiAutomatico>, IDisposable
    {
        public EdiAutomatico() : base() { }

        public EdiAutomatico(ITransacao trx) : base(trx) { }
    }
}
