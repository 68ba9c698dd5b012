using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for the tyre models of a tyre integration.
    /// </summary>
    public class IntegracaoPneu_ModeloPneu : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_ModeloPneu>, IDisposable
    {
        public IntegracaoPneu_ModeloPneu()
            : base()
        {
        }

        public IntegracaoPneu_ModeloPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.IntegracaoPneu_ModeloPneu> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_ModeloPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.integracaopneu_modelopneu table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_modelopneu")).FirstOrDefault();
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
