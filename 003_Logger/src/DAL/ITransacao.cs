using System;

namespace Logger.DAL
{
    /// <summary>
    /// Disposable, so a using block can end the transaction.
    /// </summary>
    public interface ITransacao : IDisposable
    {
        ITransacao begin();  //Inicio da Transacao
        void rollback();     //Rollback se uma excessão acontecer
        void commit();       //Grava se tudo estiver OK
        ContextLogger getContext(); //Retorna o contexto
        /// <summary>
        /// Lets callers skip begin when a transaction is already open.
        /// </summary>
        bool isOpenTransaction(); //Para verificar se é necessario fazer o begin
    }
}
