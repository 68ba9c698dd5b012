/*
 * Provides data access for Model.FluxoProvisao rows. It has keyed insert, update and delete
 * wrappers that log failures, a bulk delete over a date range within one fluxoGrupo_id, and a call
 * to the Sequence schema function scoped by group and company. The single-row methods look up by
 * key and then write, returning the row or a bool rather than throwing. Sequence is the one method
 * that lets its exception reach the caller.
 */
using System;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class FluxoProvisao : Repositorio<Model.FluxoProvisao>, IDisposable
    {
        public FluxoProvisao()
            : base()
        {
        }

        public FluxoProvisao(ITransacao trx)
            : base(trx)
        {
        }
        public Model.FluxoProvisao inserir(Model.FluxoProvisao fluxoProvisao)
        {
            Model.FluxoProvisao retorno = get(fluxoProvisao.key());
            if (retorno == null)
            {
                try
                {
                    // On success, the value returned by insert is handed back; if insert throws,
                    // retorno keeps the null from the lookup.
                    retorno = insert(fluxoProvisao);
                    return retorno;
                }
                catch (Exception erro)
                {
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "FluxoProvisao :" + fluxoProvisao.keyToString() + " Já existe");
                return retorno;
            }
        }

        public Boolean alterar(Model.FluxoProvisao fluxoProvisao)
        {
            // An absent key returns false with a debug log, and a throwing update returns false
            // with an error log.
            if (get(fluxoProvisao.key()) != null)
            {
                try
                {
                    update(fluxoProvisao);
                    return true;
                }
                catch (Exception erro)
                {
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "FluxoProvisao :" + fluxoProvisao.keyToString() + " Não Existe");
                return false;
            }
        }

        public Boolean deletar(Model.FluxoProvisao fluxoProvisao)
        {
            try
            {
                // Deletes without checking that the row exists first.
                delete(fluxoProvisao);
                return true;
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro); return false;
            }

        }

        public Boolean deletar(DateTime dataInicial, DateTime dataFinal, int grupo)
        {
            try
            {
                // Both bounds are inclusive, and only rows of the given group are removed. Because
                // dt is compared as a full DateTime, a dataFinal at midnight of day 3 keeps a
                // day-3 row stamped 14:00.
                delete(x => x.dt >= dataInicial && x.dt <= dataFinal && x.fluxoGrupo_id == grupo);
                return true;
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro); return false;
            }
        }



        public Int32 sequence(Int32 grupo, Int32 empresa)
        {
            // The MinValue start is never returned: a failure rethrows below, and an empty result
            // makes FirstOrDefault yield 0.
            Int32 iSequence = Int32.MinValue;

            try
            {
                // Runs the Sequence schema function with the name fluxoprovisao, grupo and
                // empresa, and takes the first Int32 it returns.
                iSequence = this.executaFuncao<Int32>(new DAL.Repositorio.FuncaoSchema.Sequence("fluxoprovisao", grupo, empresa)).FirstOrDefault();
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro);
                // Unlike the write wrappers, this rethrows as a plain Exception carrying only the
                // original message, so callers must catch it.
                throw new Exception(erro.Message);
            }


            return iSequence;
        }
    }

}
