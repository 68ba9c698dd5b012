using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    /// <summary>
    /// Payee types of a freight payment administrator; only the inherited base operations.
    /// </summary>
    public class AdministradoraPefTipoFavorecido : Repositorio<Model.AdministradoraPefTipoFavorecido>, IDisposable
    {
        public AdministradoraPefTipoFavorecido() : base() { }
        public AdministradoraPefTipoFavorecido(ITransacao trx) : base(trx) { }
    }
}
