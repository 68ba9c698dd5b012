/*
 * Repository over Model.Ixlanor.IxlanorEmpresaConfiguracao; it adds nothing beyond the base and
 * its two constructors.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio.Ixlanor
{
    public class IxlanorEmpresaConfiguracao : Repositorio<Model.Ixlanor.IxlanorEmpresaConfiguracao>, IDisposable
    {
        public IxlanorEmpresaConfiguracao() : base() { }

        public IxlanorEmpresaConfiguracao(ITransacao trx) : base(trx) { }
    }
}
