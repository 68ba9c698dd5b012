/*
 * Repository for Model.TabelaXmlCampo on Repositorio, optionally sharing an ITransacao. Its
 * inserir, alterar and deletar wrap the base write calls. They catch and log exceptions and report
 * results through null or false.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TabelaXmlCampo : Repositorio<Model.TabelaXmlCampo>, IDisposable
    {
        public TabelaXmlCampo() : base() { }
        public TabelaXmlCampo(ITransacao trx) : base(trx) { }

        public Model.TabelaXmlCampo inserir(Model.TabelaXmlCampo tabelaXmlCampo)
        {
            // If a row with this key exists, it is returned and nothing is written, so repeated
            // calls are harmless.
            Model.TabelaXmlCampo retorno = get(tabelaXmlCampo.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "TabelaXmlCampo :" + tabelaXmlCampo.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(tabelaXmlCampo);
                return retorno;
            }
            catch (Exception e)
            {
                // The null from the earlier lookup is what comes back when insert throws.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// false means either the key was not found or update threw; the log level tells them
        /// apart.
        /// </summary>
        public bool alterar(Model.TabelaXmlCampo tabelaXmlCampo)
        {
            bool retorno;
            if (get(tabelaXmlCampo.key()) != null)
            {
                try
                {
                    update(tabelaXmlCampo);
                    retorno = true;
                    return retorno;
                }
                catch (Exception e)
                {
                    // Error-level log for an update failure, as opposed to the debug entry for a
                    // missing key.
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "TabelaXmlCampo :" + tabelaXmlCampo.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// delete runs without a lookup; false only when it throws.
        /// </summary>
        public bool deletar(Model.TabelaXmlCampo tabelaXmlCampo)
        {
            try
            {
                delete(tabelaXmlCampo);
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
