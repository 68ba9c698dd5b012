/*
 * Queries Model.IntegracaoPneu_TipoVeiculo rows through the generic base and obtains values from
 * the Sequence schema function for public.integracaopneu_tipoveiculo.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class IntegracaoPneu_TipoVeiculo : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu_TipoVeiculo>, IDisposable
    {
        public IntegracaoPneu_TipoVeiculo()
            : base()
        {
        }

        public IntegracaoPneu_TipoVeiculo(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu_TipoVeiculo> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu_TipoVeiculo, Boolean>> predicate)
        {
            // Runs the caller's predicate through getWhere and returns all matches as a list,
            // empty when none qualify.
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            Int32 iSequence = Int32.MinValue;

            try
            {
                // Sequence receives only the qualified name, unlike the group-scoped variants; an
                // empty result makes FirstOrDefault return 0.
                iSequence = this.executaFuncao<Int32>(new Sequence("public.integracaopneu_tipoveiculo")).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                // Logs the error, then rethrows it as a plain Exception with the same message.
                throw new Exception(erro.Message);
            }


            return iSequence;
        }
    }
}
