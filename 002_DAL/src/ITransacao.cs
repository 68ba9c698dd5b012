using System;

namespace DAL
{
    /// <summary>
    /// Unit of work the DAL repositories share; disposable, so a using block ends it.
    /// </summary>
    public interface ITransacao : IDisposable
    {
        ITransacao begin();  //Inicio da Transacao
        void commit();       //Grava se tudo estiver OK
        void rollback();     //Rollback se uma excessão acontecer
        Context getContext(); //Retorna o contexto
        void saveChange();   //Grava as alterações pendentes do contexto
    }
}
