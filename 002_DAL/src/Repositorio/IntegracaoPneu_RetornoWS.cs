/*
 * Reads Model.IntegracaoPneu_RetornoWS rows through the generic base and fetches values from the
 * Sequence schema function for public.integracaopneu_retornows.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio 
{
    public class IntegracaoPneu_RetornoWS : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_RetornoWS>, IDisposable
    {
        public IntegracaoPneu_RetornoWS()
            : base()
        {
        }

        public IntegracaoPneu_RetornoWS(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu_RetornoWS> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_RetornoWS, Boolean>> predicate)
        {
            // Passes the caller's expression to getWhere and materializes the matches, giving an
            // empty list when none match.
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                // Only the qualified name is passed, with no group or company; an empty result
                // gives 0.
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_retornows")).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                // The error is logged and rethrown with its message only.
                throw new Exception(erro.Message);
            }


            return iSequence;
        }
    }
}
