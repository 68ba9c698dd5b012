/*
 * Toll plaza repository offering change-since-date and active-list queries. Its insert, update and
 * delete wrappers log failures and report them as null or false instead of throwing. inserir and
 * alterar each read by key before writing, while deletar does not.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class PracaPedagio : Repositorio<Model.PracaPedagio>, IDisposable
    {
        public PracaPedagio() { }
        public PracaPedagio(ITransacao trx) : base(trx) { }

        public List<Model.PracaPedagio> buscarTodos(DateTime dataUltimaBusca)
        {
            // The caller fills the values changed since the same date; they are not loaded here.
            trx.getContext().Configuration.LazyLoadingEnabled = false;
            // Both bounds are inclusive and either date qualifies, so a row changed exactly at
            // dataUltimaBusca comes back again on the next call with that same date.
            return getWhere(x => x.dtAlt >= dataUltimaBusca || x.dtinc >= dataUltimaBusca).ToList();
        }

        public Model.PracaPedagio buscar(Model.PracaPedagio pRacaPedagio)
        {
            return get(pRacaPedagio.key());
        }
        public List<Model.PracaPedagio> buscarTodos()
        {
            // Keeps rows with ativoInativo 1, and rows with 2 whose dtinativo is now or later. A
            // row inactivated as of tomorrow is still listed, while one inactivated yesterday is
            // not. Any other ativoInativo value is excluded.
            return getWhere(x => x.ativoInativo == 1 || (x.ativoInativo == 2 && x.dtinativo >= DateTime.Now)).ToList();
        }
        /// <summary>
        /// Returns the stored row unchanged when the key already exists, the inserted entity on
        /// success, and null when insert throws. A non-null result therefore does not tell whether
        /// this call inserted.
        /// </summary>
        public Model.PracaPedagio inserir(Model.PracaPedagio pRacaPedagio)
        {
            var pRacaPedagioreturn = get(pRacaPedagio.key());
            if (pRacaPedagioreturn == null)
            {
                try
                {
                    pRacaPedagioreturn = insert(pRacaPedagio);
                    return pRacaPedagioreturn;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    return pRacaPedagioreturn;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "pRacaPedagio :" + pRacaPedagio.keyToString() + " Já existe");
                return pRacaPedagioreturn;
            }
        }
        /// <summary>
        /// The update runs only for a key already present; a missing key or a failed update gives
        /// false.
        /// </summary>
        public bool alterar(Model.PracaPedagio pRacaPedagio)
        {
            if (get(pRacaPedagio.key()) != null)
            {
                try
                {
                    update(pRacaPedagio);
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
                Logger.Logger.debug(this.ToString(), "pRacaPedagio :" + pRacaPedagio.keyToString() + " Não Existe");
                return false;
            }
        }
        /// <summary>
        /// There is no existence check here: any exception from delete is logged and gives false.
        /// </summary>
        public bool deletar(Model.PracaPedagio pRacaPedagio)
        {
            try
            {
                delete(pRacaPedagio);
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
