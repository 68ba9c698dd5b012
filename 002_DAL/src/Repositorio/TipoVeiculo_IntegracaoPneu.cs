/*
 * Repository for TipoVeiculo_IntegracaoPneu rows. It lists rows by a caller-supplied predicate. It
 * also draws new numbers from the database sequence named public.tipoVeiculo_integracaopneu
 * through executaFuncao.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL.Repositorio.FuncaoSchema;

namespace DAL.Repositorio
{
    public class TipoVeiculo_IntegracaoPneu : Repositorio<Model.TipoVeiculo_IntegracaoPneu>, IDisposable
    {
        public TipoVeiculo_IntegracaoPneu() : base() { }
        public TipoVeiculo_IntegracaoPneu(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Passes the expression straight to getWhere and materialises the matches; an unmatched
        /// predicate gives an empty list.
        /// </summary>
        public List<Model.TipoVeiculo_IntegracaoPneu> Select(Expression<Func<Model.TipoVeiculo_IntegracaoPneu, bool>> predicate)
        {
            return getWhere(predicate).ToList();
        }

        public int sequence()
        {
            // int.MinValue is replaced whenever the call succeeds; if the function returns no
            // rows, FirstOrDefault yields 0.
            int sequence = int.MinValue;
            try
            {
                sequence = executaFuncao<int>(new Sequence("public.tipoVeiculo_integracaopneu")).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // The failure is logged, then rethrown as a plain Exception carrying the original
                // message, so callers still see the error.
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message);
            }
            return sequence;
        }
    }
}
