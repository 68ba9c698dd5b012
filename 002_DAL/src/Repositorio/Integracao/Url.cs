/*
 * Repository for Model.Integracao.Url over Repositorio<T>. Reads and existence checks use get with
 * key(). The write methods log failures through Logger and return null or false to signal them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class Url : Repositorio<Model.Integracao.Url>, IDisposable
    {
        public Url()
        {
        }

        public Url(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.Url buscar(Model.Integracao.Url url)
        {
            return get(url.key()) as Model.Integracao.Url;
        }

        public List<Model.Integracao.Url> buscarTodos()
        {
            // Loads all rows, with no filter applied.
            return getAll().ToList();
        }

        /// <summary>
        /// Returns the existing row untouched when the key is already stored, the inserted row
        /// otherwise, or null after logging an insert exception.
        /// </summary>
        public Model.Integracao.Url inserir(Model.Integracao.Url url)
        {
            Model.Integracao.Url _retorno = get(url.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(url);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Url :" + url.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// update is attempted only after get confirms the key; either a missing key or an
        /// exception yields false.
        /// </summary>
        public bool alterar(Model.Integracao.Url url)
        {
            if (get(url.key()) != null)
                try
                {
                    update(url);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "Url :" + url.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// delete runs directly, and a caught exception is logged and reported as false.
        /// </summary>
        public bool deletar(Model.Integracao.Url url)
        {
            try
            {
                delete(url);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
