/*
 * Reads and upserts IntegracaoIntechLog_coleta records and runs a select function for one
 * integration. The read methods each open their own repository and dispose it when they return.
 * incluirAtualizarRegistro handles a single record inside a transaction, checking its key to
 * choose update or insert, committing only after the write and rolling back, logging and
 * rethrowing on failure. BuscaDadosColeta, unlike the others, swallows errors and returns null.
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
    public class IntegracaoIntechLog_Coleta
    {
        public List<Model.Manutencao.IntegracaoIntechLog_coleta> BuscaListaIntegracoes()
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_Coleta())
            {
                return _IntegracaoInLogColeta.buscarTodos();
            }
        }

        /// <summary>
        /// Returns whatever buscarById yields for the id; the repository is disposed after the
        /// value is obtained.
        /// </summary>
        public Model.Manutencao.IntegracaoIntechLog_coleta buscaIntegracao(long idIntegracao)
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_Coleta())
            {
                return _IntegracaoInLogColeta.buscarById(idIntegracao);
            }
        }
        
        public void incluirAtualizarRegistro(Model.Manutencao.IntegracaoIntechLog_coleta pIntegracaoIntechLog_Coleta)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                // The repository is bound to the transaction, so the key lookup and the write both
                // take part in it; it is disposed before the transaction scope ends.
                using (DAL.Repositorio.Manutencao.IntegracaoIntechLog_Coleta _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_Coleta(trans))
                {
                    try
                    {
                        // The lookup is made inside the transaction through its repository.
                        var obj = (_IntegracaoInLogColeta as Repositorio<Model.Manutencao.IntegracaoIntechLog_coleta>)?.get(pIntegracaoIntechLog_Coleta.key());

                        // When the repository is not a Repositorio of this model type, the ?.
                        // chain leaves obj null and the record goes to insert.
                        if (obj != null)
                        {
                            try
                            {
                                _IntegracaoInLogColeta?.updateAll(pIntegracaoIntechLog_Coleta);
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
                                _IntegracaoInLogColeta.insert(pIntegracaoIntechLog_Coleta);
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
                        // Rollback comes before logging; the write's own catch has already logged
                        // the same exception once.
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                        throw;
                    }

                }
            }
        }

        public IntegracaoIntechLogColetaSelect BuscaDadosColeta(long pIdIntegracao)
        {
            // Starts as null so a failed query returns null to the caller.
            IntegracaoIntechLogColetaSelect _IntegracaoIntechlogColetaSelect = null;

            try
            {
                using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_Coleta())
                {
                    _IntegracaoIntechlogColetaSelect = _IntegracaoInLogColeta.FncIntegracaoIntechlogColetaSelect(pIdIntegracao);
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown: callers get null and cannot tell a failure from a
                // null result of the select function.
                Logger.Logger.error(ToString(), e);
            }

            return _IntegracaoIntechlogColetaSelect;
        }
    }
}
