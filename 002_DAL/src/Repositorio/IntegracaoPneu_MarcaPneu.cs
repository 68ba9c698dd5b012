using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for the tyre brands of a tyre integration.
    /// </summary>
    public class IntegracaoPneu_MarcaPneu : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_MarcaPneu>, IDisposable
    {
        public IntegracaoPneu_MarcaPneu()
            : base()
        {
        }

        public IntegracaoPneu_MarcaPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.IntegracaoPneu_MarcaPneu> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_MarcaPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.integracaopneu_marcapneu table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_marcapneu")).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                throw new Exception(erro.Message);
            }

            return iSequence;
        }
    }
}
