using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Company settings; read by key (grupo, empresa) or by filter.
    /// </summary>
    public class EmpresaConfiguracao : Repositorio<Model.EmpresaConfiguracao>, IDisposable
    {
        public EmpresaConfiguracao() : base() { }

        public EmpresaConfiguracao(ITransacao trx) : base(trx) { }
    }
}
