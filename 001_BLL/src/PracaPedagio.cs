using System.Collections.Generic;
using System.Linq;
using Model;
using DAL;
using DAL.Repositorio;
using System;

namespace BLL
{
    /// <summary>
    /// Reads toll plazas and their prices, and saves plaza lists received from a web service.
    /// </summary>
    public class PracaPedagio
    {
        /// <summary>
        /// Both plazas and prices are filtered by the same last-search date.
        /// </summary>
        public List<Model.PracaPedagio> buscarTodos(System.DateTime dataUltimaBusca)
        {
            //BUSCA TODAS AS PRAÇAS DE PEDAGIOS
            List<Model.PracaPedagio> _lista = new DAL.Repositorio.PracaPedagio().buscarTodos(dataUltimaBusca);

            // A null list is returned as null, with no prices loaded.
            if (_lista != null)
            {
                DAL.Repositorio.PracaPedagioValor _repositorio = new DAL.Repositorio.PracaPedagioValor();

                //BUSCAR LISTA DE VALORES DA PRAÇA
                foreach (Model.PracaPedagio _pracaPedagio in _lista)
                {
                    // Replaces each plaza's price collection with the one read from the database.
                    _pracaPedagio.pRacaPedagioValor_idpRacaPedagio = _repositorio.buscarTodos(_pracaPedagio.id, dataUltimaBusca);

                }
            }


            //RETORNAR RESULTADO
            return _lista;
        }

        /// <summary>
        /// Inserts or updates every plaza and its prices inside one transaction.
        /// </summary>
        public void incluirAtualizarRegistros(List<Model.PracaPedagio> pracaPedagioList)
        {
            Transacao _transacao = new Transacao();

            //INICIAR TRANSACAO
            using (_transacao.begin())
            {
                //REPOSITORIOS
                DAL.Repositorio.PracaPedagio _repositorio = new DAL.Repositorio.PracaPedagio(_transacao);
                // Both repositories share the transaction, so the commit or rollback covers plazas
                // and prices together.
                DAL.Repositorio.PracaPedagioValor _repositorioPracaPedagioValor = new DAL.Repositorio.PracaPedagioValor(_transacao);

                try
                {
                    //INTERAGIR SOBRE CADA RETORNO DA WEBSERVICE
                    foreach (Model.PracaPedagio _pracaPedagioWS in pracaPedagioList)
                    {
                        //COPIAR TODAS AS LISTAS DE PRACAS DE PEDAGIO DO DE-PARA
                        var _pracaPedagioValorList = _pracaPedagioWS.pRacaPedagioValor_idpRacaPedagio.ToList();

                        //LIMPAR DE-PARA PARA MONTAR AS LISTA POSTERIORMENTE
                        _pracaPedagioWS.pRacaPedagioValor_idpRacaPedagio = null;


                        //VERIFICAR SE A PRACA DE PEDAGIO JÁ EXISTE NO BANCO
                        if (_repositorio.get(_pracaPedagioWS.key()) != null)
                        {
                            // A failure on one plaza is logged and passed on, so the whole batch
                            // is rolled back.
                            try
                            {
                                //ATUALIZAR OS DADOS
                                _repositorio.updateAll(_pracaPedagioWS);
                            }
                            catch (Exception ex)
                            {

                                //ENVIAR OCORRENCIA DE ERRO
                                Logger.Logger.error(this.ToString(), ex);
                                throw;

                            }

                        }
                        else
                        {
                            try
                            {
                                //INCLUIR NO BANCO
                                _repositorio.insert(_pracaPedagioWS);
                            }
                            catch (Exception ex)
                            {

                                //ENVIAR OCORRENCIA DE ERRO
                                Logger.Logger.error(this.ToString(), ex);
                                throw;
                            }
                        }


                        //INTERAGIR SOBRE CADA VALOR DA PRACA E VERIFICAR PARA ATUALIZAR OS VALORES
                        foreach (Model.PracaPedagioValor _pracaPedagioValor in _pracaPedagioValorList)
                        {

                            //VERIFICAR SE EXISTE NO BANCO O VALOR RECUPERADO DA PRACA DE PEDAGIO ATUAL DO FOR.
                            if (_repositorioPracaPedagioValor.get(_pracaPedagioValor.key()) != null)
                            {

                                // A failure on one price is logged and passed on, so the batch is
                                // not committed without it.
                                try
                                {

                                    //ATUALIZAR NO BANCO O DADO
                                    _repositorioPracaPedagioValor.updateAll(_pracaPedagioValor);
                                }
                                catch (Exception ex)
                                {

                                    //ENVIAR OCORRENCIA DE ERRO
                                    Logger.Logger.error(this.ToString(), ex);
                                    throw;
                                }
                            }
                            else
                            {

                                try
                                {
                                    //INCLUIR NO BANCO
                                    _repositorioPracaPedagioValor.insert(_pracaPedagioValor);
                                }
                                catch (Exception ex)
                                {

                                    //ENVIAR OCORRENCIA DE ERRO
                                    Logger.Logger.error(this.ToString(), ex);
                                    throw;
                                }
                            }
                        }
                    }

                    // Commits only when no exception escaped the loops; per-row errors are
                    // logged and passed on.
                    _transacao.commit();
                }
                catch (Exception ex)
                {

                    // The batch is rolled back and the error is passed on to the caller.
                    _transacao.rollback();
                    //ENVIAR OCORRENCIA DE ERRO
                    Logger.Logger.error(this.ToString(), ex);
                    throw;
                }

            }
        }
    }
}
