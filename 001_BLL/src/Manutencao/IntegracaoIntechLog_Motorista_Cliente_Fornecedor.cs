/*
 * Reads and upserts IntegracaoIntechlog_Motorista_Cliente_Fornecedor records and runs two select
 * functions over them. Each read opens its own repository and disposes it once the result is in
 * hand. incluirAtualizarRegistro writes one record in a transaction, choosing update or insert by
 * a key lookup, and commits only after the write; failures are rolled back, logged and rethrown.
 * BuscaDadosMotForCli and BuscaIntegracoesPendentes instead log errors and return null.
 */
using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using System;
using System.Collections.Generic;

namespace BLL.Manutencao
{
    public class IntegracaoIntechLog_Motorista_Cliente_Fornecedor
    {
        /// <summary>
        /// Reads through a repository with no transaction, disposed as soon as buscarTodos returns.
        /// </summary>
        public List<Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor> BuscaListaIntegracoes()
        {
            using (var _IntegracaoInLogMotCliFor = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor())
            {
                return _IntegracaoInLogMotCliFor.buscarTodos();
            }
        }

        public Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor buscaIntegracao(long idIntegracao)
        {
            using (var _IntegracaoInLogMotCliFor = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor())
            {
                return _IntegracaoInLogMotCliFor.buscarById(idIntegracao);
            }
        }

        /// <summary>
        /// Inserts the record if its key is absent, otherwise updates it, in one transaction;
        /// an error is logged, rolled back and passed on to the caller.
        /// </summary>
        public void incluirAtualizarRegistro(Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor pIntegracaoIntechlog_Mot_Cli_For)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                // Created on the transaction, so the key lookup and the write run inside it; it is
                // disposed before the transaction scope closes.
                using (DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor(trans))
                {
                    try
                    {
                        // The existence check runs inside the transaction, through its repository.
                        var obj = (_IntegracaoInLogColeta as Repositorio<Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor>)?.get(pIntegracaoIntechlog_Mot_Cli_For.key());

                        // A null from get, which also happens when the cast to Repositorio fails,
                        // sends the record to insert.
                        if (obj != null)
                        {
                            try
                            {
                                _IntegracaoInLogColeta?.updateAll(pIntegracaoIntechlog_Mot_Cli_For);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                                throw;
                            }
                        }
                        else
                        {
                            try
                            {
                                _IntegracaoInLogColeta.insert(pIntegracaoIntechlog_Mot_Cli_For);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                                throw;
                            }
                        }

                        // Reached only when the write succeeded; a failed write is passed on to
                        // the catch below, which rolls back.
                        trans.commit();
                    }
                    catch (Exception e)
                    {
                        // The same exception is logged again here after the rollback, having
                        // already been logged by the write's own catch.
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                        throw;
                    }

                }
            }
        }

        public IntegracaoIntechlogMotCliForSelect BuscaDadosMotForCli(long pIdIntegracao)
        {
            // Null until the select succeeds; it is what the caller receives on failure.
            IntegracaoIntechlogMotCliForSelect _IntegracaoIntechlogColetaSelect = null;

            try
            {
                using (var _IntegracaoInLogMotCliFor = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor())
                {
                    _IntegracaoIntechlogColetaSelect = _IntegracaoInLogMotCliFor.FncIntegracaoIntechlogMotCliForSelect(pIdIntegracao);
                }
            }
            catch (Exception e)
            {
                // Logged but not rethrown, so the method returns null on any error.
                Logger.Logger.error(ToString(), e);
            }

            return _IntegracaoIntechlogColetaSelect;
        }

        public List<IntegracaoIntechlog_CadastrosPendenteEnvio> BuscaIntegracoesPendentes()
        {
            // Stays null if the query throws; a successful call returns whatever
            // FncIntegracaoIntechlogCadastrosPendeteEnvio returns.
            List<IntegracaoIntechlog_CadastrosPendenteEnvio> ListaIntegracaoIntechlog = null;

            try
            {
                using (var _IntegracaoInLogMotCliFor = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor())
                {
                    ListaIntegracaoIntechlog = _IntegracaoInLogMotCliFor.FncIntegracaoIntechlogCadastrosPendeteEnvio();
                }
            }
            catch (Exception e)
            {
                // Errors are swallowed: a null result means either the pending query failed or the
                // function itself returned null.
                Logger.Logger.error(ToString(), e);
            }

            return ListaIntegracaoIntechlog;
        }
    }
}
