using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class ClienteAmbiente : Repositorio<Model.ClienteAmbiente>, IDisposable
    {
        public ClienteAmbiente() : base() { }

        public ClienteAmbiente(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Stores a new environment; the database gives its id.
        /// </summary>
        public Model.ClienteAmbiente inserir(Model.ClienteAmbiente clienteAmbiente)
        {
            return insert(clienteAmbiente);
        }
    }
}
