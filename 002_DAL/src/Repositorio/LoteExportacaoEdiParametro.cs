/*
 * Stores Model.LoteExportacaoEdiParametro rows through the generic base using insert, update and
 * delete wrappers. Each wrapper logs exceptions and turns them into a result instead of throwing.
 * Inserir and alterar check the key first. A duplicate insert returns the stored row, and an
 * update of an absent row returns false.
 */
using System;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class LoteExportacaoEdiParametro : Repositorio<Model.LoteExportacaoEdiParametro>, IDisposable
    {
        public LoteExportacaoEdiParametro()
            : base()
        {
        }

        public LoteExportacaoEdiParametro(ITransacao trx)
            : base(trx)
        {
        }

        #region Insere, Altera, Deleta

        public Model.LoteExportacaoEdiParametro inserir(Model.LoteExportacaoEdiParametro loteExportacaoEdiParametro)
        {
            // The key lookup decides the path: null leads to insert, and anything found is
            // returned with a debug log.
            Model.LoteExportacaoEdiParametro retorno = get(loteExportacaoEdiParametro.key());
            if (retorno == null)
            {
                try
                {
                    retorno = insert(loteExportacaoEdiParametro);
                    return retorno;
                }
                catch (Exception erro)
                {
                    // A failed insert yields null, since retorno was never reassigned after the
                    // lookup.
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiParametro :" + loteExportacaoEdiParametro.keyToString() + " Já existe");
                return retorno;
            }
        }

        public Boolean alterar(Model.LoteExportacaoEdiParametro loteExportacaoEdiParametro)
        {
            // Existence is checked by key, so update is called only for stored rows.
            if (get(loteExportacaoEdiParametro.key()) != null)
            {
                try
                {
                    update(loteExportacaoEdiParametro);
                    return true;
                }
                catch (Exception erro)
                {
                    // The update exception is logged and becomes false, indistinguishable by
                    // result from a missing key.
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "LoteExportacaoEdiParametro :" + loteExportacaoEdiParametro.keyToString() + " Não Existe");
                return false;
            }
        }

        public Boolean deletar(Model.LoteExportacaoEdiParametro loteExportacaoEdiParametro)
        {
            try
            {
                // Deletes with no prior lookup; any exception from delete is logged and turned
                // into false.
                delete(loteExportacaoEdiParametro);
                return true;
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro); return false;
            }

        }
        #endregion
    }
}
