/*
 * Repository for Model.Integracao.NotaFiscalBaixada using the Repositorio<T> base. Each method
 * locates rows by key() through get, so the key values on the passed entity decide which row is
 * read, checked or changed. Write failures are logged through Logger and turned into null or false
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class NotaFiscalBaixada : Repositorio<Model.Integracao.NotaFiscalBaixada>, IDisposable
    {
        public NotaFiscalBaixada()
        {
        }

        public NotaFiscalBaixada(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.NotaFiscalBaixada buscar(Model.Integracao.NotaFiscalBaixada notaFiscalBaixada)
        {
            return get(notaFiscalBaixada.key()) as Model.Integracao.NotaFiscalBaixada;
        }

        public List<Model.Integracao.NotaFiscalBaixada> buscarTodos()
        {
            // Materialises the whole table into a list.
            return getAll().ToList();
        }

        /// <summary>
        /// If get finds the key, that stored row is returned and the argument is not inserted.
        /// Otherwise the result of insert is returned, or null if insert throws.
        /// </summary>
        public Model.Integracao.NotaFiscalBaixada inserir(Model.Integracao.NotaFiscalBaixada notaFiscalBaixada)
        {
            Model.Integracao.NotaFiscalBaixada _retorno = get(notaFiscalBaixada.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(notaFiscalBaixada);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "NotaFiscalBaixada :" + notaFiscalBaixada.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// Returns false either when the key is absent (debug log) or when update throws (error
        /// log), and true otherwise.
        /// </summary>
        public bool alterar(Model.Integracao.NotaFiscalBaixada notaFiscalBaixada)
        {
            if (get(notaFiscalBaixada.key()) != null)
                try
                {
                    update(notaFiscalBaixada);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "NotaFiscalBaixada :" + notaFiscalBaixada.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// Skips the existence check that alterar makes; the result is false only when delete
        /// throws.
        /// </summary>
        public bool deletar(Model.Integracao.NotaFiscalBaixada notaFiscalBaixada)
        {
            try
            {
                delete(notaFiscalBaixada);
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
