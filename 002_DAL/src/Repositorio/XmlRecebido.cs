/*
 * Repository for XmlRecebido rows on Repositorio, with an optional shared ITransacao. It provides
 * lookup by key and a full listing. inserir and alterar check the key with get before writing. All
 * three write methods log exceptions and report failure as null or false.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class XmlRecebido : Repositorio<Model.XmlRecebido>, IDisposable
    {
        public XmlRecebido() : base() { }
        public XmlRecebido(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Only the argument's key() is used for the lookup.
        /// </summary>
        public Model.XmlRecebido buscar(Model.XmlRecebido xmlRecebido)
        {
            return get(xmlRecebido.key());
        }
		
        /// <summary>
        /// Loads all rows into a list.
        /// </summary>
        public List<Model.XmlRecebido> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.XmlRecebido inserir(Model.XmlRecebido xmlRecebido)
        {
            // An existing row under this key is returned as is, so duplicate inserts do not reach
            // the database.
            Model.XmlRecebido retorno = get(xmlRecebido.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "XmlRecebido :" + xmlRecebido.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(xmlRecebido);
                return retorno;
            }
            catch (Exception e)
            {
                // The null left by the lookup is returned when insert throws.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// Updates only a key that get finds; a missing key logs at debug level and returns false.
        /// </summary>
        public bool alterar(Model.XmlRecebido xmlRecebido)
        {
            bool retorno;
            if (get(xmlRecebido.key()) != null)
            {
                try
                {
                    update(xmlRecebido);
                    retorno = true;
                    return retorno;
                }
                catch (Exception e)
                {
                    // An update exception is logged at error level and reported as false.
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "XmlRecebido :" + xmlRecebido.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// delete is called without checking existence; false only means an exception was caught.
        /// </summary>
        public bool deletar(Model.XmlRecebido xmlRecebido)
        {
            try
            {
                delete(xmlRecebido);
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
