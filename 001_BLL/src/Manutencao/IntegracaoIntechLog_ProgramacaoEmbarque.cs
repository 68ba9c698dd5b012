/*
 * Reads and upserts IntegracaoIntechLog_ProgramacaoEmbarque records, keyed by int ids rather than
 * the long ids used by the other integration classes. Reads open a repository of their own per
 * call. incluirAtualizarRegistro writes one record inside a transaction, updating when its key is
 * found and inserting otherwise, and rolls back, logs and rethrows on failure.
 * BuscaDadosProgramacaoEmbarque runs the select function and, if it throws, logs the error and
 * returns null.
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
    public class IntegracaoIntechLog_ProgramacaoEmbarque
    {
        /// <summary>
        /// Lists all records through a repository with no transaction, disposed when the call
        /// returns.
        /// </summary>
        public List<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque> BuscaListaIntegracoes()
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque())
            {
                return _IntegracaoInLogColeta.buscarTodos();
            }
        }

        /// <summary>
        /// Takes an int id, passed straight to buscarById.
        /// </summary>
        public Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque buscaIntegracao(int idIntegracao)
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque())
            {
                return _IntegracaoInLogColeta.buscarById(idIntegracao);
            }
        }

        /// <summary>
        /// Upserts a single schedule by key in one transaction; a write error is logged, rolled back
        /// and passed on to the caller.
        /// </summary>
        public void incluirAtualizarRegistro(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque pIntegracaoIntechLog_ProgEmb)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                // Built on the transaction so the lookup and the write both run in it; disposed
                // before the transaction scope closes, after commit or rollback.
                using (DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque(trans))
                {
                    try
                    {
                        // The key lookup is made inside the transaction through its repository.
                        var obj = (_IntegracaoInLogColeta as Repositorio<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque>)?.get(pIntegracaoIntechLog_ProgEmb.key());

                        // A null from get, which also happens if the cast to Repositorio fails,
                        // makes this an insert.
                        if (obj != null)
                        {
                            try
                            {
                                _IntegracaoInLogColeta?.updateAll(pIntegracaoIntechLog_ProgEmb);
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
                                _IntegracaoInLogColeta.insert(pIntegracaoIntechLog_ProgEmb);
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
                        // Undoes the write before logging; the exception arrives here already
                        // logged once by the write's own catch, then is rethrown.
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                        throw;
                    }

                }
            }
        }

        public IntegracaoIntechLogProgramacaoEmbarqueSelect BuscaDadosProgramacaoEmbarque(int pIdIntegracao)
        {
            // Initialised to null so that a failed select leaves null as the return value.
            IntegracaoIntechLogProgramacaoEmbarqueSelect _IntegracaoIntechlogProgramacaoEmbarqueSelect = null;

            try
            {
                using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque())
                {
                    _IntegracaoIntechlogProgramacaoEmbarqueSelect = _IntegracaoInLogColeta.FncIntegracaoIntechLogProgramacaoEmbarqueSelect(pIdIntegracao);
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed; callers must treat null as a possible result.
                Logger.Logger.error(ToString(), e);
            }

            return _IntegracaoIntechlogProgramacaoEmbarqueSelect;
        }
    }
}
