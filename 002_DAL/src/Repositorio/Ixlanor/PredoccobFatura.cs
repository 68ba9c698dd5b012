/*
 * Repository for PreDoccobFatura import records, extending Repositorio, with an optional shared
 * ITransacao. inserir returns the existing row when the key is taken, the new row on success and
 * null when insert throws. alterar only updates keys that get finds. Failures in all write methods
 * are logged and never thrown.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio.Ixlanor
{

    public class PredoccobFatura : Repositorio<Model.ImportacaoModelo.PreDoccobFatura>, IDisposable
    {
        public PredoccobFatura() : base() { }

        public PredoccobFatura(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Fetches by the argument's key; get's own result for an absent row is passed through.
        /// </summary>
        public Model.ImportacaoModelo.PreDoccobFatura buscar(Model.ImportacaoModelo.PreDoccobFatura predoccobFatura)
        {
            return get(predoccobFatura.key());
        }
		
        /// <summary>
        /// Materialises the whole table as a list.
        /// </summary>
        public List<Model.ImportacaoModelo.PreDoccobFatura> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.ImportacaoModelo.PreDoccobFatura inserir(Model.ImportacaoModelo.PreDoccobFatura predoccobFatura)
        {
            // Looking up first makes inserir idempotent per key: a repeated call returns the
            // stored row instead of failing on a duplicate.
            Model.ImportacaoModelo.PreDoccobFatura retorno = get(predoccobFatura.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "PredoccobFatura :" + predoccobFatura.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(predoccobFatura);
                return retorno;
            }
            catch (Exception e)
            {
                // retorno is null at this point, which is what the caller receives on a failed
                // insert.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// false covers both a missing key and an exception from update; only the latter is logged
        /// as an error.
        /// </summary>
        public bool alterar(Model.ImportacaoModelo.PreDoccobFatura predoccobFatura)
        {
            if (get(predoccobFatura.key()) != null)
            {
                try
                {
                    update(predoccobFatura);
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    return false;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "PredoccobFatura :" + predoccobFatura.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// No lookup precedes delete, so the result only reflects whether an exception occurred.
        /// </summary>
        public bool deletar(Model.ImportacaoModelo.PreDoccobFatura predoccobFatura)
        {
            try
            {
                delete(predoccobFatura);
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
