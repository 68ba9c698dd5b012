/*
 * Stores Model.ExportacaoDocumentoHorarioParametro rows through the generic Repositorio base. It
 * offers a lookup by parent id plus insert, update and delete wrappers that log exceptions and
 * return a result instead of throwing. Insert and update first read by key. A duplicate insert
 * therefore hands back the stored row. An update of an absent row returns false before update is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class ExportacaoDocumentoHorarioParametro : Repositorio<Model.ExportacaoDocumentoHorarioParametro>, IDisposable
    {
        public ExportacaoDocumentoHorarioParametro()
            : base()
        {
        }

        /// <summary>
        /// Hands the caller's ITransacao to the base Repositorio instead of using the parameterless
        /// base constructor.
        /// </summary>
        public ExportacaoDocumentoHorarioParametro(ITransacao trx)
            : base(trx)
        {
        }

        public List<Model.ExportacaoDocumentoHorarioParametro> parametrosHorarios(long idExportacaoDocumentoHorario)
        {
            // Returns every row whose idExportacaoDocumentoHorario_id equals the argument, as a
            // list that is empty when nothing matches.
            return getWhere(x => x.idExportacaoDocumentoHorario_id == idExportacaoDocumentoHorario).ToList();
        }


        public Model.ExportacaoDocumentoHorarioParametro inserir(Model.ExportacaoDocumentoHorarioParametro exportacaoDocumentoHorarioParametro)
        {
            // The key lookup chooses the path: null leads to insert, and any found row is returned
            // as is with only a debug log.
            Model.ExportacaoDocumentoHorarioParametro retorno = get(exportacaoDocumentoHorarioParametro.key());
            if (retorno == null)
            {
                try
                {
                    retorno = insert(exportacaoDocumentoHorarioParametro);
                    return retorno;
                }
                catch (Exception erro)
                {
                    // retorno still holds the null from the lookup, because insert threw before
                    // assigning it, so a failed insert yields null.
                    Logger.Logger.error(ToString(), erro); return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "ExportacaoDocumentoHorarioParametro :" + exportacaoDocumentoHorarioParametro.keyToString() + " Já existe");
                return retorno;
            }
        }

        public Boolean alterar(Model.ExportacaoDocumentoHorarioParametro exportacaoDocumentoHorarioParametro)
        {
            // Checks existence by key, so update runs only for rows already stored.
            if (get(exportacaoDocumentoHorarioParametro.key()) != null)
            {
                try
                {
                    update(exportacaoDocumentoHorarioParametro);
                    return true;
                }
                catch (Exception erro)
                {
                    Logger.Logger.error(ToString(), erro); return false;
                }
            }
            else
            {
                Logger.Logger.debug(ToString(), "ExportacaoDocumentoHorarioParametro :" + exportacaoDocumentoHorarioParametro.keyToString() + " Não Existe");
                return false;
            }
        }

        public Boolean deletar(Model.ExportacaoDocumentoHorarioParametro exportacaoDocumentoHorarioParametro)
        {
            try
            {
                // There is no existence check here; any exception from delete is logged and
                // becomes false.
                delete(exportacaoDocumentoHorarioParametro);
                return true;
            }
            catch (Exception erro)
            {
                Logger.Logger.error(ToString(), erro); return false;
            }

        }

    }


}
