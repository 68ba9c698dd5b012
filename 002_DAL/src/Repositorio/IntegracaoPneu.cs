/*
 * Repository over Model.IntegracaoPneu with a single predicate query; unlike the other tyre
 * integration repositories, it has no sequence method.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for tyre integration providers.
    /// </summary>
    public class IntegracaoPneu : DAL.Repositorio.Base.Repositorio<Model.IntegracaoPneu>, IDisposable
    {
        public IntegracaoPneu()
            : base()
        {
        }

        public IntegracaoPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.IntegracaoPneu> Select(System.Linq.Expressions.Expression<Func<Model.IntegracaoPneu, Boolean>> predicate)
        {
            // ToList runs the query before returning, so callers get a filled List rather than a
            // deferred query.
            return getWhere(predicate).ToList();
        }
    }
}
