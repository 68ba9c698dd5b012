/*
 * Generic data-access contract for entity classes. It covers lookup by key values, queryable
 * reads, inserts that return the entity, whole or column-limited updates, and deletes by entity or
 * predicate. It also covers sequence and next-value retrieval by table and schema. Being internal,
 * it is visible only inside this assembly.
 */
using Logger.DAL;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Logger.DAL.Repositorio.Base
{
  internal interface IRepositorio<TEntity>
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
       int sequence();
       int sequence(string pTabela, string pSchema);
       long nextVal(string pTabela, string pSchema);
  }
}
