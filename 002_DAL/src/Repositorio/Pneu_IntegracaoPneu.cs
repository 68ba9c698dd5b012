/*
 * Repository for tire-integration links, offering a predicate query returned as a list and a
 * sequence reader.
 */
using DAL.Repositorio.Base;
using DAL.Repositorio.FuncaoSchema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorio
{
    public class Pneu_IntegracaoPneu : Repositorio<Model.Pneu_IntegracaoPneu>, IDisposable
    {
        public Pneu_IntegracaoPneu() { }
        public Pneu_IntegracaoPneu(ITransacao trx) : base(trx) { }

        public List<Model.Pneu_IntegracaoPneu> Select(Expression<Func<Model.Pneu_IntegracaoPneu, bool>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            int sequence = int.MinValue;
            try
            {
                // The sequence is named with its schema and takes no grupo or empresa, unlike the
                // freight payment one. An empty result gives 0, and failures are logged and
                // rethrown as a plain Exception with the original message.
                sequence = executaFuncao<int>(new Sequence("public.pneu_integracaopneu")).FirstOrDefault();
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
                throw new Exception(e.Message);
            }
            return sequence;
        }
    }
}
