using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for tyre measurements received from the tyre integration.
    /// </summary>
    public class IntegracaoPneu_Afericoes : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_Afericoes>, IDisposable
    {
        public IntegracaoPneu_Afericoes()
            : base()
        {
        }

        public IntegracaoPneu_Afericoes(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.IntegracaoPneu_Afericoes> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_Afericoes, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.integracaopneu_afericoes table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_afericoes")).FirstOrDefault();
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
