/*
 * Reads and writes PreDoccob import records through the generic Repositorio base, which provides
 * get, getAll, insert, update and delete. An ITransacao passed to the constructor lets it join a
 * transaction the caller already holds. inserir and alterar look the key up before writing. All
 * write methods log failures rather than throw, and report the outcome through their return value.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio.Ixlanor
{

    public class Predoccob : Repositorio<Model.ImportacaoModelo.PreDoccob>, IDisposable
    {
        public Predoccob() : base() { }

        public Predoccob(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Only the key fields of the argument are used, because get receives nothing but
        /// predoccob.key().
        /// </summary>
        public Model.ImportacaoModelo.PreDoccob buscar(Model.ImportacaoModelo.PreDoccob predoccob)
        {
            return get(predoccob.key());
        }
		
        public List<Model.ImportacaoModelo.PreDoccob> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.ImportacaoModelo.PreDoccob inserir(Model.ImportacaoModelo.PreDoccob predoccob)
        {
            // If a row with this key already exists it is returned unchanged, so calling inserir
            // twice with one key writes a single row.
            Model.ImportacaoModelo.PreDoccob retorno = get(predoccob.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "Predoccob :" + predoccob.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(predoccob);
                return retorno;
            }
            catch (Exception e)
            {
                // retorno is still null from the lookup above, so a failed insert returns null to
                // the caller.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// Returns false both when no row has the key and when update throws; the two cases differ
        /// only in the log level.
        /// </summary>
        public bool alterar(Model.ImportacaoModelo.PreDoccob predoccob)
        {
            if (get(predoccob.key()) != null)
            {
                try
                {
                    update(predoccob);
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
                Logger.Logger.debug(this.ToString(), "Predoccob :" + predoccob.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// There is no existence check here, so only an exception from delete makes this return
        /// false.
        /// </summary>
        public bool deletar(Model.ImportacaoModelo.PreDoccob predoccob)
        {
            try
            {
                delete(predoccob);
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
