/*
 * Reads tyre models through the base repository. Select hands the predicate to getWhere and copies
 * the matching rows into a list. The constructor that takes a transaction binds the repository to
 * it.
 */
using DAL.Repositorio.FuncaoSchema;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    /// <summary>
    /// Repository for tyre models.
    /// </summary>
    public class ModeloPneu : DAL.Repositorio.Base.Repositorio<Model.ModeloPneu>, IDisposable
    {
        public ModeloPneu()
            : base()
        {
        }

        public ModeloPneu(DAL.ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.ModeloPneu> Select(System.Linq.Expressions.Expression<Func<Model.ModeloPneu, Boolean>> predicate)
        {
            return getWhere(predicate).ToList();
        }
    }
}
