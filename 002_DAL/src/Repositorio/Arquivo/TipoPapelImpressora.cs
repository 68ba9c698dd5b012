/*
 * Key-based persistence for TipoPapelImpressora rows on the generic Repositorio, with an optional
 * shared ITransacao. inserir and alterar look the key up first, and every write reports failure
 * through a logged null or false rather than an exception.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using System;

namespace DAL.Repositorio.Arquivo
{
    public class TipoPapelImpressora : Repositorio<Model.Arquivo.TipoPapelImpressora>, IDisposable
    {
        public TipoPapelImpressora() : base() { }
        public TipoPapelImpressora(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The parameter has the same name as the class, so inside this method TipoPapelImpressora
        /// refers to the argument. A key that is already stored returns the stored row.
        /// </summary>
        public Model.Arquivo.TipoPapelImpressora inserir( Model.Arquivo.TipoPapelImpressora TipoPapelImpressora )
        {
            Model.Arquivo.TipoPapelImpressora TipoLocal = get(TipoPapelImpressora.key());
            if ( TipoLocal == null )
            {
                try
                {
                    return insert(TipoPapelImpressora);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                // Reached only when insert threw and the error was logged.
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "TipoPapelImpressora :" + TipoPapelImpressora.keyToString() + " Já existe");
                return TipoLocal;
            }
        }

        /// <summary>
        /// A missing key logs at debug level and returns false; a throwing update logs at error
        /// level and returns false.
        /// </summary>
        public bool alterar( Model.Arquivo.TipoPapelImpressora TipoPapelImpressora )
        {
            if ( get(TipoPapelImpressora.key()) != null )
            {
                try
                {
                    update(TipoPapelImpressora);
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
                Logger.Logger.debug(this.ToString(), "TipoPapelImpressora :" + TipoPapelImpressora.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Exceptions from delete are logged and become false.
        /// </summary>
        public bool deletar( Model.Arquivo.TipoPapelImpressora TipoPapelImpressora )
        {
            try
            {
                delete(TipoPapelImpressora);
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
