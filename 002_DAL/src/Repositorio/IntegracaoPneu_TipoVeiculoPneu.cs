/*
 * Queries Model.IntegracaoPneu_TipoVeiculoPneu rows through the generic base and fetches values
 * from the Sequence schema function for public.integracaopneu_tipoveiculopneu.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio 
{
    public class IntegracaoPneu_TipoVeiculoPneu : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_TipoVeiculoPneu>, IDisposable
    {
        public IntegracaoPneu_TipoVeiculoPneu()
            : base()
        {
        }

        public IntegracaoPneu_TipoVeiculoPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu_TipoVeiculoPneu> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_TipoVeiculoPneu, Boolean>> predicate)
        {
            // The caller's expression goes straight to getWhere, and the matches are materialized
            // into a list that may be empty.
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                // Only the qualified name is given to Sequence, with no group or company; an empty
                // function result makes FirstOrDefault yield 0.
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_tipoveiculopneu")).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                // Failure is logged and then rethrown as a new Exception carrying only the
                // message.
                throw new Exception(erro.Message);
            }


            return iSequence;
        }

    }
}
