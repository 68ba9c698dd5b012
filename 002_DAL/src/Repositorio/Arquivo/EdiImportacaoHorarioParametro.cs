/*
 * Reads and writes EdiImportacaoHorarioParametro rows through the generic Repositorio base, either
 * on its own or inside a caller's ITransacao passed to the second constructor. Rows can be looked
 * up by key, by parent idImportacaoHorario_id or across the whole table. inserir and alterar first
 * consult get by key, and exceptions from insert, update and delete are logged and turned into a
 * null or false result.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Arquivo;
using System;
using System.Linq;

namespace DAL.Repositorio.Arquivo
{
    public class EdiImportacaoHorarioParametro : Repositorio<Model.Arquivo.EdiImportacaoHorarioParametro>, IDisposable
    {
        public EdiImportacaoHorarioParametro() : base() { }
        /// <summary>
        /// Hands the caller's transaction to the base class, so these calls run inside that unit of
        /// work.
        /// </summary>
        public EdiImportacaoHorarioParametro(ITransacao trx) : base(trx) { }


        public Model.Arquivo.EdiImportacaoHorarioParametro buscar( Model.Arquivo.EdiImportacaoHorarioParametro ediImportacaoHorarioParametro )
        {
            return this.get(ediImportacaoHorarioParametro.key());
        }

        /// <summary>
        /// Returns every parameter whose idImportacaoHorario_id equals the given id as a list; an
        /// id with no rows yields an empty list.
        /// </summary>
        public System.Collections.Generic.List<Model.Arquivo.EdiImportacaoHorarioParametro> buscarParametro( long idEdiImportacaoHorario )
        {
            return this.getWhere(x => x.idImportacaoHorario_id == idEdiImportacaoHorario).ToList();
        }

        public System.Collections.Generic.List<Model.Arquivo.EdiImportacaoHorarioParametro> buscarTodos()
        {
            return getAll().ToList();
        }

        /// <summary>
        /// Insert-if-absent: when get finds a row with the same key, that stored row is returned
        /// unchanged and the argument is not written, so the result alone does not show whether a
        /// new row was created.
        /// </summary>
        public Model.Arquivo.EdiImportacaoHorarioParametro inserir( Model.Arquivo.EdiImportacaoHorarioParametro ediImportacaoHorarioParametro )
        {
            Model.Arquivo.EdiImportacaoHorarioParametro arquivoLocal = get(ediImportacaoHorarioParametro.key());
            if ( arquivoLocal == null )
            {
                try
                {
                    return insert(ediImportacaoHorarioParametro);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                // Reached only when insert threw; the error was logged and null signals the
                // failure.
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "EdiImportacaoHorarioParametro :" + ediImportacaoHorarioParametro.keyToString() + " Já existe");
                return arquivoLocal;
            }
        }

        /// <summary>
        /// Updates only an existing row: a missing key gives false with a debug log, and an update
        /// that throws gives false with an error log.
        /// </summary>
        public bool alterar( Model.Arquivo.EdiImportacaoHorarioParametro ediImportacaoHorarioParametro )
        {
            if ( get(ediImportacaoHorarioParametro.key()) != null )
            {
                try
                {
                    update(ediImportacaoHorarioParametro);
                    return true;
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                return false;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "EdiImportacaoHorarioParametro :" + ediImportacaoHorarioParametro.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Deletes without checking existence first; any exception from the base delete is logged
        /// and becomes false.
        /// </summary>
        public bool deletar( Model.Arquivo.EdiImportacaoHorarioParametro ediImportacaoHorarioParametro )
        {
            try
            {
                delete(ediImportacaoHorarioParametro);
                return true;
            }
            catch ( Exception ex )
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
