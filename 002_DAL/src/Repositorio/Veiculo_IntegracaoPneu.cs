/*
 * Repository for Veiculo_IntegracaoPneu rows. It lists rows by a predicate and draws numbers from
 * the public.veiculo_integracaopneu database sequence via executaFuncao.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Repositorio.FuncaoSchema;

namespace DAL.Repositorio
{
    public class Veiculo_IntegracaoPneu : Repositorio<Model.Veiculo_IntegracaoPneu>, IDisposable
    {
        public Veiculo_IntegracaoPneu() : base() { }
        public Veiculo_IntegracaoPneu(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Hands the expression to getWhere and returns every match as a list, possibly empty.
        /// </summary>
        public List<Model.Veiculo_IntegracaoPneu> Select(Expression<Func<Model.Veiculo_IntegracaoPneu, bool>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            // This start value is overwritten on success; an empty result from the function gives
            // 0 through FirstOrDefault.
            int sequence = int.MinValue;
            try
            {
                sequence = executaFuncao<int>(new Sequence("public.veiculo_integracaopneu")).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Logged, then rethrown as a new Exception with the original message, so a
                // sequence failure still reaches the caller.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
            return sequence;
        }
    }
}
