using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using System;
using System.Collections.Generic;

namespace BLL.Manutencao
{
    /// <summary>
    /// Business wrapper for shipment schedule integration records; ids here are int, unlike the
    /// long ids of the other integrations.
    /// </summary>
    public class IntegracaoIntechLog_ProgramacaoEmbarque
    {
        public List<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque> BuscaListaIntegracoes()
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque())
            {
                return _IntegracaoInLogColeta.buscarTodos();
            }
        }

        public Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque buscaIntegracao(int idIntegracao)
        {
            using (var _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque())
            {
                return _IntegracaoInLogColeta.buscarById(idIntegracao);
            }
        }

        /// <summary>
        /// Upserts a single schedule by key in one transaction; write errors are logged and the
        /// commit still runs.
        /// </summary>
        public void incluirAtualizarRegistro(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque pIntegracaoIntechLog_ProgEmb)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                using (DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque _IntegracaoInLogColeta = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque(trans))
                {
                    try
                    {
                        // The key lookup is made outside the transaction through a new repository.
                        var obj = (new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque() as Repositorio<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque>)?.get(pIntegracaoIntechLog_ProgEmb.key());

                        if (obj != null)
                        {
                            try
                            {
                                _IntegracaoInLogColeta?.updateAll(pIntegracaoIntechLog_ProgEmb);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                            }
                        }
                        else
                        {
                            try
                            {
                                _IntegracaoInLogColeta.inserir(pIntegracaoIntechLog_ProgEmb);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                            }
                        }

                        // Commit is not skipped on a failed write, because that exception was
                        // caught and logged above.
                        trans.commit();
                    }
                    catch (Exception e)
                    {
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                    }

                }
            }
        }

        /// <summary>
        /// Returns null if the query throws; the exception is logged and not passed on.
        /// </summary>
        public IntegracaoIntechLogProgramacaoEmbarqueSelect BuscaDadosProgramacaoEmbarque(int pIdIntegracao)
        {
            IntegracaoIntechLogProgramacaoEmbarqueSelect _IntegracaoIntechlogProgramacaoEmbarqueSelect = null;

            try
            {
                _IntegracaoIntechlogProgramacaoEmbarqueSelect = new DAL.Repositorio.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque().FncIntegracaoIntechLogProgramacaoEmbarqueSelect(pIdIntegracao);
            }
            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
            }

            return _IntegracaoIntechlogProgramacaoEmbarqueSelect;
        }
    }
}
