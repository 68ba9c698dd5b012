using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Settings of registered persons per document type; read by key (grupo, empresa, cnpjCpfCodigo,
    /// tipoCodigo, tipoDocumento).
    /// </summary>
    public class CadastroVinculoParametroTipoDocumento : Repositorio<Model.CadastroVinculoParametroTipoDocumento>, IDisposable
    {
        public CadastroVinculoParametroTipoDocumento() : base() { }

        public CadastroVinculoParametroTipoDocumento(ITransacao trx) : base(trx) { }
    }
}
