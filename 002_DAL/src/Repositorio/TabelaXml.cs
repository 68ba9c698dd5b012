/*
 * Repository for Model.TabelaXml on Repositorio, usable inside a caller's ITransacao. It adds
 * insert, update and delete wrappers that log and return a status instead of throwing. It has no
 * lookup or listing methods of its own.
 */
using DAL.Repositorio.Base;
using System;

namespace DAL.Repositorio
{
    public class TabelaXml : Repositorio<Model.TabelaXml>, IDisposable
    {
        public TabelaXml() : base() { }
        public TabelaXml(ITransacao trx) : base(trx) { }

        public Model.TabelaXml inserir(Model.TabelaXml tabelaXml)
        {
            // Checking the key first means a duplicate insert returns the stored row instead of
            // reaching insert.
            Model.TabelaXml retorno = get(tabelaXml.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "TabelaXml :" + tabelaXml.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(tabelaXml);
                return retorno;
            }
            catch (Exception e)
            {
                // retorno is null here, since the lookup found nothing, so a failed insert returns
                // null.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// Writes only when get finds the key; otherwise it logs at debug level and returns false.
        /// </summary>
        public bool alterar(Model.TabelaXml tabelaXml)
        {
            bool retorno;
            if (get(tabelaXml.key()) != null)
            {
                try
                {
                    update(tabelaXml);
                    retorno = true;
                    return retorno;
                }
                catch (Exception e)
                {
                    // An exception from update is logged at error level and reported as false.
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "TabelaXml :" + tabelaXml.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No existence check precedes delete; the bool only reflects whether delete threw.
        /// </summary>
        public bool deletar(Model.TabelaXml tabelaXml)
        {
            try
            {
                delete(tabelaXml);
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
