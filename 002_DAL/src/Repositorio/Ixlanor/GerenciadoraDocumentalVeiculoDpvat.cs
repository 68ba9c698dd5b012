/*
 * Key-based persistence for Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat rows on the generic
 * Repositorio, with an optional caller-supplied ITransacao. buscar returns the row for a key.
 * inserir writes only new keys and otherwise hands back the stored row, alterar updates only rows
 * that exist, and deletar removes without a lookup. Exceptions from insert, update and delete are
 * logged and turned into null or false.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Ixlanor;
using System;

namespace DAL.Repositorio.Ixlanor
{
    public class GerenciadoraDocumentalVeiculoDpvat : Repositorio<Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat>, IDisposable
    {
        public GerenciadoraDocumentalVeiculoDpvat() : base() { }
        public GerenciadoraDocumentalVeiculoDpvat(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Only the argument's key is read; null comes back when no row has that key.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat buscar( Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDPVAT )
        {
            return this.get(pGerenciadoraDocumentalVeiculoDPVAT.key());
        }

        /// <summary>
        /// When get already finds the key, that stored row is returned and the argument is not
        /// written, so any differing field values in it are dropped.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat inserir( Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDPVAT )
        {
            Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat GerenciadoraDocumentalVeiculoDPVAT = get(pGerenciadoraDocumentalVeiculoDPVAT.key());
            if ( GerenciadoraDocumentalVeiculoDPVAT == null )
            {
                try
                {
                    return insert(pGerenciadoraDocumentalVeiculoDPVAT);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                // Reached only when insert threw; null tells the caller nothing was written.
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo_dpvat :" + pGerenciadoraDocumentalVeiculoDPVAT.keyToString() + " Já existe");
                return GerenciadoraDocumentalVeiculoDPVAT;
            }
        }

        /// <summary>
        /// Requires an existing row: a missing key logs at debug level, a throwing update logs at
        /// error level, and both return false.
        /// </summary>
        public bool alterar( Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDPVAT )
        {
            if ( get(pGerenciadoraDocumentalVeiculoDPVAT.key()) != null )
            {
                try
                {
                    update(pGerenciadoraDocumentalVeiculoDPVAT);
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
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo_dpvat :" + pGerenciadoraDocumentalVeiculoDPVAT.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Calls delete directly with no existence check; any exception is logged and reported as
        /// false.
        /// </summary>
        public bool deletar( Model.Ixlanor.GerenciadoraDocumentalVeiculoDpvat pGerenciadoraDocumentalVeiculoDPVAT )
        {
            try
            {
                delete(pGerenciadoraDocumentalVeiculoDPVAT);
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
