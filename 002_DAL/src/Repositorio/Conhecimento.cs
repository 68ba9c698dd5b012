using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Waybills (public.conhecimento).
    /// </summary>
    public class Conhecimento : Repositorio<Model.Conhecimento>, IDisposable
    {
        public Conhecimento() : base() { }

        public Conhecimento(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The waybill with this CT-e access key; null when none.
        /// </summary>
        public Model.Conhecimento buscarPorChave(string chaveAcesso)
        {
            return getWhere(x => x.chaveAcessoCte == chaveAcesso).FirstOrDefault();
        }
    }
}
