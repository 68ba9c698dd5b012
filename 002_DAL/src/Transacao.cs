using System.Data.Entity;

namespace DAL
{
    /// <summary>
    /// One context per transaction; repositories built with it share the context. Without begin
    /// every saveChange is written at once; after begin the saves wait for commit or rollback.
    /// commit and rollback without an open transaction do nothing, and Dispose may run more than
    /// once: a later getContext opens a new context.
    /// </summary>
    public class Transacao : ITransacao
    {
        private readonly string conexao;
        private Context context;
        private DbContextTransaction transacao;

        public Transacao()
            : this(false)
        {
        }

        /// <summary>
        /// iniciaTransacao true begins the database transaction at once.
        /// </summary>
        public Transacao(bool iniciaTransacao)
            : this(iniciaTransacao, "Context")
        {
        }

        /// <summary>
        /// conexao is the name of the connection string (App.config) of the database.
        /// </summary>
        public Transacao(bool iniciaTransacao, string conexao)
        {
            this.conexao = conexao;
            if (iniciaTransacao)
            {
                begin();
            }
        }

        public ITransacao begin()
        {
            transacao = getContext().Database.BeginTransaction();
            return this;
        }

        public void commit()
        {
            if (transacao != null)
            {
                transacao.Commit();
                transacao.Dispose();
                transacao = null;
            }
        }

        /// <summary>
        /// Also drops the context, so entities it tracked are read again from the database.
        /// </summary>
        public void rollback()
        {
            if (transacao != null)
            {
                transacao.Rollback();
                Dispose();
            }
        }

        public Context getContext()
        {
            if (context == null)
            {
                context = new Context(conexao);
            }
            return context;
        }

        public void saveChange()
        {
            getContext().SaveChanges();
        }

        /// <summary>
        /// An open transaction that was not committed is rolled back.
        /// </summary>
        public void Dispose()
        {
            if (transacao != null)
            {
                transacao.Dispose();
                transacao = null;
            }
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
        }
    }
}
