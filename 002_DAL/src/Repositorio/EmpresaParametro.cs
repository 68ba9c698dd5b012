using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Company parameters per document type; read by key (grupo, empresa, tipoDocumento).
    /// </summary>
    public class EmpresaParametro : Repositorio<Model.EmpresaParametro>, IDisposable
    {
        public EmpresaParametro() : base() { }

        public EmpresaParametro(ITransacao trx) : base(trx) { }
    }
}
