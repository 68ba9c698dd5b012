using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for the tyre discard reasons of a tyre integration.
    /// </summary>
    public class IntegracaoPneu_MotivoDescartarPneu : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_MotivoDescartarPneu>, IDisposable
    {
        public IntegracaoPneu_MotivoDescartarPneu()
            : base()
        {
        }

        public IntegracaoPneu_MotivoDescartarPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.IntegracaoPneu_MotivoDescartarPneu> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_MotivoDescartarPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.integracaopneu_motivodescartarpneu table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_motivodescartarpneu")).FirstOrDefault();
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
