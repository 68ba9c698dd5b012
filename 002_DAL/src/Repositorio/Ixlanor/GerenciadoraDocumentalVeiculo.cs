/*
 * Key-based persistence for Model.Ixlanor.GerenciadoraDocumentalVeiculo rows on top of
 * Repositorio, usable alone or inside a caller's ITransacao. buscar returns the row for a key,
 * inserir adds a row only when its key is new, alterar updates only an existing row, and deletar
 * removes a row. Exceptions from the base writes are logged and reported as null or false.
 */
using DAL.Repositorio.Base;
using Logger;
using Model.Ixlanor;
using System;

namespace DAL.Repositorio.Ixlanor
{
    public class GerenciadoraDocumentalVeiculo : Repositorio<Model.Ixlanor.GerenciadoraDocumentalVeiculo>, IDisposable
    {
        public GerenciadoraDocumentalVeiculo() : base() { }
        public GerenciadoraDocumentalVeiculo(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Only the key of the argument is used; the result is null when no row has it.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculo buscar( Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo )
        {
            return this.get(pGerenciadoraDocumentalVeiculo.key());
        }

        /// <summary>
        /// The local variable shares the class name and holds the stored row; when it is not null,
        /// that row is returned instead of inserting the argument.
        /// </summary>
        public Model.Ixlanor.GerenciadoraDocumentalVeiculo inserir( Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo )
        {
            Model.Ixlanor.GerenciadoraDocumentalVeiculo GerenciadoraDocumentalVeiculo = get(pGerenciadoraDocumentalVeiculo.key());
            if ( GerenciadoraDocumentalVeiculo == null )
            {
                try
                {
                    return insert(pGerenciadoraDocumentalVeiculo);
                }
                catch ( Exception ex )
                {
                    Logger.Logger.error(this.ToString(), ex);
                }
                // Reached only after insert threw and the error was logged.
                return null;
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo :" + pGerenciadoraDocumentalVeiculo.keyToString() + " Já existe");
                return GerenciadoraDocumentalVeiculo;
            }
        }

        /// <summary>
        /// Returns false for both a missing key and a throwing update; the two cases are logged at
        /// debug and error level.
        /// </summary>
        public bool alterar( Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo )
        {
            if ( get(pGerenciadoraDocumentalVeiculo.key()) != null )
            {
                try
                {
                    update(pGerenciadoraDocumentalVeiculo);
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
                Logger.Logger.debug(this.ToString(), "ixlanor.gerenciadoradocumentalveiculo :" + pGerenciadoraDocumentalVeiculo.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Deletes without looking the key up first; failures are logged and become false.
        /// </summary>
        public bool deletar( Model.Ixlanor.GerenciadoraDocumentalVeiculo pGerenciadoraDocumentalVeiculo )
        {
            try
            {
                delete(pGerenciadoraDocumentalVeiculo);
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
