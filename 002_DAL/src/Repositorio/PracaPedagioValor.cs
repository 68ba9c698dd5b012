/*
 * Toll plaza value repository with the same shape as the toll plaza one. It offers a
 * change-since-date query limited to one plaza, a full list, and insert, update and delete
 * wrappers that log failures and return null or false.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class PracaPedagioValor : Repositorio<Model.PracaPedagioValor>, IDisposable
    {
        public PracaPedagioValor() { }
        public PracaPedagioValor(ITransacao trx) : base(trx) { }

        public List<Model.PracaPedagioValor> buscarTodos(long idPracaPedagio, DateTime dataUltimaBusca)
        {
            // The parentheses matter here. Without them, && would bind tighter than ||, and rows
            // altered since the date would come back from every plaza instead of only
            // idPracaPedagio. Both date bounds are inclusive.
            return getWhere(x =>( x.dtAlt >= dataUltimaBusca || x.dtinc >= dataUltimaBusca) && x.idpRacaPedagio_id == idPracaPedagio).ToList();
        }

        public Model.PracaPedagioValor buscar(Model.PracaPedagioValor pracaPedagioValor)
        {
            return get(pracaPedagioValor.key());
        }
        public List<Model.PracaPedagioValor> buscarTodos()
        {
            // Returns every row with no active or date filter, unlike the toll plaza list, and
            // leaves lazy loading as it is.
            return getAll().ToList();
        }
        /// <summary>
        /// Same contract as the toll plaza inserir: an existing row is returned unchanged, the new
        /// entity on success, and null when insert throws.
        /// </summary>
        public Model.PracaPedagioValor inserir(Model.PracaPedagioValor pracaPedagioValor)
        {
            var pracaPedagioValorreturn = get(pracaPedagioValor.key());
            if (pracaPedagioValorreturn == null)
            {
                try
                {
                    pracaPedagioValorreturn = insert(pracaPedagioValor);
                    return pracaPedagioValorreturn;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    return pracaPedagioValorreturn;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "pRacaPedagioValor :" + pracaPedagioValor.keyToString() + " Já existe");
                return pracaPedagioValorreturn;
            }
        }
        /// <summary>
        /// Updates only an existing key. Otherwise, or when update throws, it logs and returns
        /// false.
        /// </summary>
        public bool alterar(Model.PracaPedagioValor pracaPedagioValor)
        {
            if (get(pracaPedagioValor.key()) != null)
            {
                try
                {
                    update(pracaPedagioValor);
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
                Logger.Logger.debug(this.ToString(), "pRacaPedagioValor :" + pracaPedagioValor.keyToString() + " Não Existe");
                return false;
            }
        }
        /// <summary>
        /// Deletes without reading first; any exception is logged and turned into false.
        /// </summary>
        public bool deletar(Model.PracaPedagioValor pracaPedagioValor)
        {
            try
            {
                delete(pracaPedagioValor);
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
