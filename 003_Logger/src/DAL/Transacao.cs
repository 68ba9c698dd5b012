using System;
using System.Data.Entity;

namespace Logger.DAL
{
    /// <summary>
    /// One context per transaction; repositories built with it share the context. begin opens a
    /// database transaction that commit or rollback ends; Dispose may run more than once.
    /// </summary>
    public class Transacao : Repositorio.Base.ITransacao
    {
        private ContextLogger context;
        private DbContextTransaction transaction;

        public ITransacao begin()
        {
            transaction = getContext().Database.BeginTransaction();
            return this;
        }

        public void commit()
        {
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = null;
            }
        }

        public void rollback()
        {
            if (transaction != null)
            {
                transaction.Rollback();
                transaction.Dispose();
                transaction = null;
            }
        }

        public ContextLogger getContext()
        {
            if (context == null)
                context = new ContextLogger();
            return context;
        }

        public bool isOpenTransaction()
        {
            return transaction != null;
        }

        public void Dispose()
        {
            if (transaction != null)
            {
                transaction.Dispose();
                transaction = null;
            }
        }
    }
}
