/*
 * Declares the operations every entity repository offers, and, through IExecutorFuncao, the
 * running of database functions whose result rows come back as a typed list.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Repositorio.Base
{
    public interface IRepositorio<TEntity> : IExecutorFuncao
        where TEntity : class
    {
        TEntity get(params object[] key);
        IQueryable<TEntity> getAll();
        IQueryable<TEntity> getWhere(Expression<Func<TEntity, bool>> predicate);
        IQueryable<TEntity> getOrderBy(Expression<Func<TEntity, bool>> expression);
        TEntity insert(TEntity model);
        void update(TEntity model);
        void update(TEntity obj, params string[] columns);
        void delete(TEntity model);
        void delete(Expression<Func<TEntity, bool>> predicate);
    }
}
