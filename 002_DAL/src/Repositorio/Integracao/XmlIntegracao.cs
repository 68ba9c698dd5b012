/*
 * Repository for Model.Integracao.XmlIntegracao built on Repositorio<T>. Each single-row operation
 * identifies its target through the entity's key(). Insert and update are guarded by a get, while
 * delete is not. Every write method swallows exceptions after logging them through Logger, so
 * callers must check the null or false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class XmlIntegracao : Repositorio<Model.Integracao.XmlIntegracao>, IDisposable
    {
        public XmlIntegracao()
        {
        }

        public XmlIntegracao(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.XmlIntegracao buscar(Model.Integracao.XmlIntegracao xmlIntegracao)
        {
            return get(xmlIntegracao.key()) as Model.Integracao.XmlIntegracao;
        }

        public List<Model.Integracao.XmlIntegracao> buscarTodos()
        {
            // Returns every row unfiltered.
            return getAll().ToList();
        }

        /// <summary>
        /// When the key exists, the stored row is returned and the argument is ignored. Otherwise
        /// the inserted entity is returned, or null after an insert exception is logged.
        /// </summary>
        public Model.Integracao.XmlIntegracao inserir(Model.Integracao.XmlIntegracao xmlIntegracao)
        {
            Model.Integracao.XmlIntegracao _retorno = get(xmlIntegracao.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(xmlIntegracao);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "XmlIntegracao :" + xmlIntegracao.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// A missing key is logged at debug level and returns false, and so does an update
        /// exception, which is logged as an error.
        /// </summary>
        public bool alterar(Model.Integracao.XmlIntegracao xmlIntegracao)
        {
            if (get(xmlIntegracao.key()) != null)
                try
                {
                    update(xmlIntegracao);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "XmlIntegracao :" + xmlIntegracao.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// delete is called without checking existence first; only a thrown exception gives false.
        /// </summary>
        public bool deletar(Model.Integracao.XmlIntegracao xmlIntegracao)
        {
            try
            {
                delete(xmlIntegracao);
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
