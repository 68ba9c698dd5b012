/*
 * Query-only repository for Model.MarcaPneu, with no insert, update or sequence helpers.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class MarcaPneu : DAL.Repositorio.Base.Repositorio<Model.MarcaPneu>, IDisposable
    {
        public MarcaPneu()
            : base()
        {
        }

        public MarcaPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.MarcaPneu> Select(System.Linq.Expressions.Expression<Func<Model.MarcaPneu, Boolean>> predicate)
        {
            // Passes the caller's predicate to getWhere and returns the matching rows as a list,
            // empty when none match.
            return getWhere(predicate).ToList();
        }
    }
}
