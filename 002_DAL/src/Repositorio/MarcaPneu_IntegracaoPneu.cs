using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for the external codes of tyre brands in a tyre integration.
    /// </summary>
    public class MarcaPneu_IntegracaoPneu : DAL.Repositorio.Base.Repositorio<Model.MarcaPneu_IntegracaoPneu>, IDisposable
    {
        public MarcaPneu_IntegracaoPneu()
            : base()
        {
        }

        public MarcaPneu_IntegracaoPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.MarcaPneu_IntegracaoPneu> Select(System.Linq.Expressions.Expression<Func<Model.MarcaPneu_IntegracaoPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.marcapneu_integracaopneu table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.marcapneu_integracaopneu")).FirstOrDefault();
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
