/*
 * Generic Entity Framework repository that runs every operation on the context of an ITransacao
 * and saves right after it. Several repositories can share one transaction passed to the
 * constructor; otherwise each creates and owns its own. Raw SQL members call fnc_sequence and the
 * PostgreSQL NEXTVAL function for new key numbers.
 */
namespace Logger.DAL.Repositorio.Base
{
    using System;
    using System.Data.Entity.Infrastructure;
    using System.Linq.Expressions;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class Repositorio<TEntity> : IDisposable, Base.IRepositorio<TEntity> where TEntity : class
    {
        /// <summary>
        /// Public, so callers can hand this transaction on to other repositories and have them save
        /// through the same context.
        /// </summary>
        public Base.ITransacao trx;
        private bool trxPropria;

        public Repositorio(ITransacao transacao)
        {
            this.trx = transacao;
        }

        /// <summary>
        /// Without a transaction argument, each repository owns a fresh Transacao, and Dispose
        /// releases it; a shared one is left to its owner.
        /// </summary>
        public Repositorio()
        {
            this.trx = new Transacao();
            this.trxPropria = true;
        }

        public TEntity get(params object[] key)
        {
            // Find looks first among entities the context already tracks and only queries the
            // database otherwise; it returns null when no row matches.
            TEntity entity = trx.getContext().Set<TEntity>().Find(key);
            // Saves any changes pending in the context, including ones made by other repositories
            // sharing the same transaction.
            this.AutoCommit();
            return entity;
        }

        public IQueryable<TEntity> getAll()
        {
            // The query is deferred: AutoCommit below runs before any row is read, and the rows
            // are fetched only when the caller enumerates the result.
            IQueryable<TEntity> collection = trx.getContext().Set<TEntity>().AsQueryable();
            this.AutoCommit();
            return collection;
        }

        public IQueryable<TEntity> getWhere(Expression<Func<TEntity, bool>> predicate)
        {
            IQueryable<TEntity> collection = trx.getContext().Set<TEntity>().Where(predicate).AsQueryable();
            this.AutoCommit();
            return collection;
        }

        public IQueryable<TEntity> getOrderBy(Expression<Func<TEntity, bool>> predicate)
        {
            // Orders by the predicate's boolean result, so rows where it is false come before rows
            // where it is true.
            IQueryable<TEntity> collection = trx.getContext().Set<TEntity>().OrderBy(predicate).AsQueryable();
            this.AutoCommit();
            return collection;
        }

        public TEntity insert(TEntity pObj)
        {
            var result = trx.getContext().Set<TEntity>().Add(pObj);
            this.AutoCommit();
            return result;
        }

        /// <summary>
        /// Salva todos os campos que tiveram o valor alterado. Salvar o campo de chave não será alterado.
        /// </summary>
        /// <param name="obj"></param>
        public void update(TEntity obj)
        {
            DbEntityEntry<TEntity> entry = trx.getContext().Entry(obj);

            // Marks a property modified only when its original and current values differ. Both
            // branches are needed so a null on either side is handled: original null and current
            // "x" is caught by the second test, and both null marks nothing.
            foreach (var property in entry.OriginalValues.PropertyNames)
            {
                object original = entry.OriginalValues.GetValue<object>(property);
                object current = entry.CurrentValues.GetValue<object>(property);

                if (original != null && !original.Equals(current))
                {
                    entry.Property(property).IsModified = true;
                }
                else if (current != null && !current.Equals(original))
                {
                    entry.Property(property).IsModified = true;
                }
            }

            this.AutoCommit();
        }

        /// <summary> 
        /// Salva os campos informados, salvar o campo de chave não será alterado. 
        /// </summary> 
        public void update(TEntity obj, params string[] columns)
        {
            foreach (string column in columns)
            {
                // Marks each named column modified whatever its value, so these columns are
                // written even when unchanged.
                trx.getContext().Entry(obj).Property(column).IsModified = true;
            }
            this.AutoCommit();
        }

        public void delete(TEntity obj)
        {
            trx.getContext().Set<TEntity>().Remove(obj);
            this.AutoCommit();
        }

        public void delete(Expression<Func<TEntity, bool>> predicate)
        {
            trx.getContext().Set<TEntity>().Where(predicate).ToList().ForEach(del => trx.getContext().Set<TEntity>().Remove(del));
            this.AutoCommit();
        }

        public int sequence()
        {
            Type objectType = typeof(TEntity);
            // The entity's class name is inserted into the SQL as a string literal. FirstOrDefault
            // gives 0 when the query returns no row.
            string sql = $"SELECT fnc_sequence('{objectType.Name}',null,null,null,null,null,null)";
            int sequencia = trx.getContext().Database.SqlQuery<int>(sql).FirstOrDefault();
            this.AutoCommit();
            return Convert.ToInt32(sequencia);
        }

        public int sequence(string tabela, string schema)
        {
            string sql = "SELECT fnc_sequence({0},null,null,null,null,null,null)";
            // The name goes in as a parameter in the form schema.tabela, for example
            // "manutencao.gerenciamentoservico".
            int sequencia = trx.getContext().Database.SqlQuery<int>(sql, $"{schema}.{tabela}").FirstOrDefault();
            this.AutoCommit();
            return Convert.ToInt32(sequencia);
        }

        public long nextVal(string tabela, string schema)
        {
            // The cast to regclass makes PostgreSQL resolve the text "schema.tabela" as a sequence
            // name before advancing it.
            string sql = "SELECT NEXTVAL(CAST({0} AS regclass))";
            long sequencia = trx.getContext().Database.SqlQuery<long>(sql, $"{schema}.{tabela}").FirstOrDefault();
            this.AutoCommit();
            return sequencia;
        }

        #region metodos internos
        /// <summary>
        /// Realiza o SaveChanges quando o context está disponível
        /// </summary>
        private void AutoCommit()
        {
            // Runs at the end of every public operation, so each call is saved at once instead of
            // being batched.
            if (this.trx.getContext() != null)
            {
                this.trx.getContext().SaveChanges();
            }
        }

        #endregion
        public void Dispose()
        {
            // A transaction passed in by the caller is left open for its owner, and other
            // repositories may still be using it.
            if (!this.trxPropria)
            {
                return;
            }

            if (this.trx != null)
            {
                this.trx.Dispose();
            }

            if (this.trx.getContext() != null)
            {
                this.trx.getContext().Dispose();
            }
        }
    }
}
