/*
 * Repository for PredoccobDocumento import records on top of Repositorio. It can share a caller's
 * ITransacao. inserir and alterar look up the key before writing. No write method throws: inserir
 * returns the stored or existing row, or null, and alterar and deletar return a bool.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio.Ixlanor
{

    public class PredoccobDocumento : Repositorio<Model.ImportacaoModelo.PredoccobDocumento>, IDisposable
    {
        public PredoccobDocumento() : base() { }

        public PredoccobDocumento(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The argument acts as a key holder; any fields outside key() are ignored by the lookup.
        /// </summary>
        public Model.ImportacaoModelo.PredoccobDocumento buscar(Model.ImportacaoModelo.PredoccobDocumento predoccobDocumento)
        {
            return get(predoccobDocumento.key());
        }
		
        /// <summary>
        /// Loads every row of the table into memory at once.
        /// </summary>
        public List<Model.ImportacaoModelo.PredoccobDocumento> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.ImportacaoModelo.PredoccobDocumento inserir(Model.ImportacaoModelo.PredoccobDocumento predoccobDocumento)
        {
            // The lookup comes first so an already stored record is handed back instead of
            // inserted again; the debug message carries keyToString for tracing.
            Model.ImportacaoModelo.PredoccobDocumento retorno = get(predoccobDocumento.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "PredoccobDocumento :" + predoccobDocumento.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(predoccobDocumento);
                return retorno;
            }
            catch (Exception e)
            {
                // A failed insert is logged and returns the null left by the lookup, not the
                // caller's object.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// The record is only written when get finds its key; a missing key gives false without
        /// calling update.
        /// </summary>
        public bool alterar(Model.ImportacaoModelo.PredoccobDocumento predoccobDocumento)
        {
            if (get(predoccobDocumento.key()) != null)
            {
                try
                {
                    update(predoccobDocumento);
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
                Logger.Logger.debug(this.ToString(), "PredoccobDocumento :" + predoccobDocumento.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// deletar goes straight to delete; false means an exception was caught and logged.
        /// </summary>
        public bool deletar(Model.ImportacaoModelo.PredoccobDocumento predoccobDocumento)
        {
            try
            {
                delete(predoccobDocumento);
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
