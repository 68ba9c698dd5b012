/*
 * Repository for Model.TipoArquivoDigital on Repositorio, optionally inside a shared ITransacao.
 * inserir and alterar check the key with get before writing. All three write methods log
 * exceptions instead of propagating them. inserir yields the existing row, the inserted row or
 * null; alterar and deletar yield a bool.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TipoArquivoDigital : Repositorio<Model.TipoArquivoDigital>, IDisposable
    {
        public TipoArquivoDigital() : base() { }
        public TipoArquivoDigital(ITransacao trx) : base(trx) { }

        public Model.TipoArquivoDigital inserir(Model.TipoArquivoDigital tipoArquivoDigital)
        {
            // A row already stored under this key is returned untouched, which makes a second
            // insert with the same key a no-op.
            Model.TipoArquivoDigital retorno = get(tipoArquivoDigital.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "TipoArquivoDigital :" + tipoArquivoDigital.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(tipoArquivoDigital);
                return retorno;
            }
            catch (Exception e)
            {
                // Because the lookup returned null, a failed insert also returns null.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// update is only attempted for a key that get finds; a missing key logs at debug level and
        /// returns false.
        /// </summary>
        public bool alterar(Model.TipoArquivoDigital tipoArquivoDigital)
        {
            bool retorno;
            if (get(tipoArquivoDigital.key()) != null)
            {
                try
                {
                    update(tipoArquivoDigital);
                    retorno = true;
                    return retorno;
                }
                catch (Exception e)
                {
                    // Update exceptions are logged at error level and turned into false.
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "TipoArquivoDigital :" + tipoArquivoDigital.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Unlike alterar, this skips the lookup; false only signals a caught exception.
        /// </summary>
        public bool deletar(Model.TipoArquivoDigital tipoArquivoDigital)
        {
            try
            {
                delete(tipoArquivoDigital);
                return true;
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }
            return false;
        }
    }
}
