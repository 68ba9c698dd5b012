/*
 * Reads and upserts IntegracaoIntechlog_Veiculo records, runs their select function, and lists
 * pending registrations. Reads open and dispose a repository per call. incluirAtualizarRegistro
 * writes one record in a transaction, choosing update or insert by key lookup, committing only
 * after the write and rolling back, logging and rethrowing on failure. The two query methods log
 * errors and return null instead of throwing.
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
    public class IntegracaoIntechLog_Veiculo
    {
        /// <summary>
        /// Lists every record via buscarTodos on a repository that lives only for this call.
        /// </summary>
        public List<Model.Manutencao.IntegracaoIntechlog_Veiculo> BuscaListaIntegracoes()
        {
            using (var _IntegracaoInLogVeiculo = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Veiculo())
            {
                return _IntegracaoInLogVeiculo.buscarTodos();
            }
        }

        /// <summary>
        /// Returns the buscarById result for a long id; the repository is disposed after the value
        /// is read.
        /// </summary>
        public Model.Manutencao.IntegracaoIntechlog_Veiculo buscaIntegracao(long idIntegracao)
        {
            using (var _IntegracaoInLogVeiculo = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Veiculo())
            {
                return _IntegracaoInLogVeiculo.buscarById(idIntegracao);
            }
        }

        /// <summary>
        /// Inserts the vehicle record if its key is missing, otherwise updates it, in one
        /// transaction; an error is logged, rolled back and passed on to the caller.
        /// </summary>
        public void incluirAtualizarRegistro(Model.Manutencao.IntegracaoIntechlog_Veiculo pIntegracaoIntechlog_Veiculo)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                // Created on the transaction so the key lookup and the write share it; disposed
                // before the transaction scope ends.
                using (DAL.Repositorio.Manutencao.IntegracaoIntechlog_Veiculo _IntegracaoInLogVeiculo = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Veiculo(trans))
                {
                    try
                    {
                        // The lookup uses the transaction's repository.
                        var obj = (_IntegracaoInLogVeiculo as Repositorio<Model.Manutencao.IntegracaoIntechlog_Veiculo>)?.get(pIntegracaoIntechlog_Veiculo.key());

                        // obj is also null when the cast to Repositorio fails, which sends the
                        // record to insert.
                        if (obj != null)
                        {
                            try
                            {
                                _IntegracaoInLogVeiculo?.updateAll(pIntegracaoIntechlog_Veiculo);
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
                                _IntegracaoInLogVeiculo.insert(pIntegracaoIntechlog_Veiculo);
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
                        // Rolls back before logging; the failing write's catch has already logged
                        // this exception once.
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                        throw;
                    }

                }
            }
        }

        public IntegracaoIntechlogVeiculoSelect BuscaDadosVeiculo(long pIdIntegracao)
        {
            // Stays null when the select throws, so null is the failure value.
            IntegracaoIntechlogVeiculoSelect _IntegracaoIntechlogVeiculoSelect = null;

            try
            {
                using (var _IntegracaoInLogVeiculo = new DAL.Repositorio.Manutencao.IntegracaoIntechlog_Veiculo())
                {
                    _IntegracaoIntechlogVeiculoSelect = _IntegracaoInLogVeiculo.FncIntegracaoIntechlogVeiculoSelect(pIdIntegracao);
                }
            }
            catch (Exception e)
            {
                // Swallows the error after logging; callers get null and no exception.
                Logger.Logger.error(ToString(), e);
            }

            return _IntegracaoIntechlogVeiculoSelect;
        }

        /// <summary>
        /// Reads through the IntegracaoIntechlog_Motorista_Cliente_Fornecedor repository, making
        /// the same call as BuscaIntegracoesPendentes on that class.
        /// </summary>
        public List<IntegracaoIntechlog_CadastrosPendenteEnvio> BuscaIntegracoesPendentes()
        {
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
                // Logged and not rethrown, so a failed query returns null.
                Logger.Logger.error(ToString(), e);
            }

            return ListaIntegracaoIntechlog;
        }
    }
}
