using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for the external codes of tyre models in a tyre integration.
    /// </summary>
    public class ModeloPneu_IntegracaoPneu : DAL.Repositorio.Base.Repositorio<Model.ModeloPneu_IntegracaoPneu>, IDisposable
    {
        public ModeloPneu_IntegracaoPneu()
            : base()
        {
        }

        public ModeloPneu_IntegracaoPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        /// <summary>
        /// Returns the rows that match the predicate, as a list.
        /// </summary>
        public List<Model.ModeloPneu_IntegracaoPneu> Select(System.Linq.Expressions.Expression<Func<Model.ModeloPneu_IntegracaoPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        /// <summary>
        /// Gets the next number for the public.modelopneu_integracaopneu table; an error is logged and
        /// rethrown.
        /// </summary>
        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                iSequence = this.executaFuncao<Int32>(new Sequence("public.modelopneu_integracaopneu")).FirstOrDefault();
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
