/*
 * Repository for Model.Integracao.DocumentoIntegracaoComposicao on top of Repositorio<T>. Every
 * read and existence check goes through get with the entity's key(). Insert and update run only
 * after that check, while delete runs without it. Failures are caught and logged through Logger,
 * and callers see them as null or false results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class DocumentoIntegracaoComposicao : Repositorio<Model.Integracao.DocumentoIntegracaoComposicao>, IDisposable
    {
        public DocumentoIntegracaoComposicao()
        {
        }

        public DocumentoIntegracaoComposicao(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.DocumentoIntegracaoComposicao buscar(Model.Integracao.DocumentoIntegracaoComposicao documentoComposicao)
        {
            return get(documentoComposicao.key()) as Model.Integracao.DocumentoIntegracaoComposicao;
        }

        public List<Model.Integracao.DocumentoIntegracaoComposicao> buscarTodos()
        {
            // Returns every row unfiltered.
            return getAll().ToList();
        }

        /// <summary>
        /// Returns the new row, the already stored row when the key is taken (nothing is written
        /// then), or null when insert throws and the error is logged.
        /// </summary>
        public Model.Integracao.DocumentoIntegracaoComposicao inserir(Model.Integracao.DocumentoIntegracaoComposicao documentoComposicao)
        {
            Model.Integracao.DocumentoIntegracaoComposicao _retorno = get(documentoComposicao.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(documentoComposicao);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "DocumentoComposicao :" + documentoComposicao.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// The true result needs both an existing key and an update that does not throw; a missing
        /// key logs at debug level, and an update error logs at error level.
        /// </summary>
        public bool alterar(Model.Integracao.DocumentoIntegracaoComposicao documentoComposicao)
        {
            if (get(documentoComposicao.key()) != null)
                try
                {
                    update(documentoComposicao);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "DocumentoComposicao :" + documentoComposicao.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// delete is called without a prior get; only an exception, which is logged, makes this
        /// return false.
        /// </summary>
        public bool deletar(Model.Integracao.DocumentoIntegracaoComposicao documentoComposicao)
        {
            try
            {
                delete(documentoComposicao);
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
