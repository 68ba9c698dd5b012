using DAL.Repositorio.Base;
using Npgsql;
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
        /// The waybill whose CT-e access key (chaveacessocte) is the one given; null when none.
        /// </summary>
        public Model.Conhecimento buscarPorChave(string chaveAcesso)
        {
            return trx.getContext().Set<Model.Conhecimento>()
                .SqlQuery("select * from public.conhecimento where chaveacessocte = @chave", new NpgsqlParameter("chave", chaveAcesso))
                .FirstOrDefault();
        }
    }
}
