/*
 * Key-based persistence for RelatorioUploadParametro rows on top of Repositorio, usable alone or
 * within a caller's ITransacao. Each write checks first or catches, so callers receive a stored
 * row, null or a boolean rather than an exception from insert, update or delete.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using System;

namespace DAL.Repositorio.Arquivo
{
    public class RelatorioUploadParametro : Repositorio<Model.Arquivo.RelatorioUploadParametro>, IDisposable
    {
        public RelatorioUploadParametro() : base() { }
        public RelatorioUploadParametro(ITransacao trx) : base(trx) { }


        /// <summary>
        /// When get finds the key, the existing row is returned and the argument's values are not
        /// written; changing a stored row goes through alterar instead.
        /// </summary>
        public Model.Arquivo.RelatorioUploadParametro inserir( Model.Arquivo.RelatorioUploadParametro relatorioUploadParametro )
        {
            Model.Arquivo.RelatorioUploadParametro relatorioUploadParametroLocal = get(relatorioUploadParametro.key());
            if ( relatorioUploadParametroLocal == null )
            {
                try
                {
                    return insert(relatorioUploadParametro);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                // Only reached after insert threw and the error was logged.
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "RelatorioUploadParametro :" + relatorioUploadParametro.keyToString() + " Já existe");
                return relatorioUploadParametroLocal;
            }
        }

        /// <summary>
        /// Requires the key to exist already; otherwise it logs at debug level and returns false
        /// without calling update.
        /// </summary>
        public bool alterar( Model.Arquivo.RelatorioUploadParametro relatorioUploadParametro )
        {
            if ( get(relatorioUploadParametro.key()) != null )
            {
                try
                {
                    update(relatorioUploadParametro);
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
                Logger.Logger.debug(this.ToString(), "RelatorioUploadParametro :" + relatorioUploadParametro.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Deletes without a prior lookup; exceptions are logged and reported as false.
        /// </summary>
        public bool deletar( Model.Arquivo.RelatorioUploadParametro relatorioUploadParametro )
        {
            try
            {
                delete(relatorioUploadParametro);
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
