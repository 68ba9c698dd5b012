/*
 * Key-based persistence for Relatorio rows on the generic Repositorio, optionally inside a
 * caller's ITransacao. Writes check existence through get first, and exceptions from insert,
 * update and delete are logged and converted into null or false.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using System;

namespace DAL.Repositorio.Arquivo
{
    public class Relatorio : Repositorio<Model.Arquivo.Relatorio>, IDisposable
    {
        public Relatorio() : base() { }
        public Relatorio(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Idempotent insert: an existing row with the same key is returned as is, so a null result
        /// means only that insert threw.
        /// </summary>
        public Model.Arquivo.Relatorio inserir( Model.Arquivo.Relatorio relatorio )
        {
            Model.Arquivo.Relatorio relatorioLocal = get(relatorio.key());
            if ( relatorioLocal == null )
            {
                try
                {
                    return insert(relatorio);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Relatorio :" + relatorio.keyToString() + " Já existe");
                return relatorioLocal;
            }
        }

        /// <summary>
        /// False covers both a missing key and a failed update; the log level tells them apart
        /// (debug versus error).
        /// </summary>
        public bool alterar( Model.Arquivo.Relatorio relatorio )
        {
            if ( get(relatorio.key()) != null )
            {
                try
                {
                    update(relatorio);
                    return true;
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return false;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Relatorio :" + relatorio.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Any exception is swallowed after logging and becomes false.
        /// </summary>
        public bool deletar( Model.Arquivo.Relatorio relatorio )
        {
            try
            {
                delete(relatorio);
                return true;
            }
            catch ( Exception ex )
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
