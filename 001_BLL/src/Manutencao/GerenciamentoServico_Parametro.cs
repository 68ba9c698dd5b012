/*
 * Reads and writes GerenciamentoServico_Parametro records through the DAL repository. The two
 * reads each open a repository of their own and dispose it on return. incluirAtualizarRegistros
 * shares one transaction and one repository across the whole list, looking each item up by key to
 * choose between update and insert. Writes are all-or-nothing: commit happens only after the last
 * item, and any failure is rolled back, logged and rethrown.
 */
using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model.Manutencao;
using System;
using System.Collections.Generic;

namespace BLL.Manutencao
{
    public class GerenciamentoServico_Parametro
    {
        public List<Model.Manutencao.GerenciamentoServico_Parametro> buscaListaServico()
        {
            using (var dao = new DAL.Repositorio.Manutencao.GerenciamentoServico_Parametro())
            {
                return dao.buscarTodosAtivoInativo();
            }
        }

        /// <summary>
        /// Looks up by service id and parameter name; what comes back when nothing matches depends
        /// on buscarByServico.
        /// </summary>
        public Model.Manutencao.GerenciamentoServico_Parametro buscaParametro(int idServico, string nomeParametro)
        {
            using (var dao = new DAL.Repositorio.Manutencao.GerenciamentoServico_Parametro())
            {
                return dao.buscarByServico(idServico, nomeParametro);
            }
        }
       

        /// <summary>
        /// An empty list commits with no writes; a null list throws inside the try, so it is rolled
        /// back, logged and rethrown.
        /// </summary>
        public void incluirAtualizarRegistros(List<Model.Manutencao.GerenciamentoServico_Parametro> gerenciamentoServico_ParametroList)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {
                // The repository is built on the transaction so every lookup and write joins it,
                // and it is disposed before the transaction scope closes.
                using (DAL.Repositorio.Manutencao.GerenciamentoServico_Parametro _gerenciamentoServico = new DAL.Repositorio.Manutencao.GerenciamentoServico_Parametro(trans))
                {
                    try
                    {
                        foreach (var gerenciamentoServico in gerenciamentoServico_ParametroList)
                        {
                            // The existence check uses the transaction's repository, so inserts
                            // made earlier in this loop are visible to it.
                            var obj = (_gerenciamentoServico as Repositorio<Model.Manutencao.GerenciamentoServico_Parametro>)?.get(gerenciamentoServico.key());

                            if (obj != null)
                            {
                                try
                                {
                                    _gerenciamentoServico?.updateAll(gerenciamentoServico);
                                }
                                catch (Exception e)
                                {
                                    Logger.Logger.error(ToString(), e);
                                    throw;
                                }
                                // Skips the insert below, so each item is written once per pass.
                                continue;
                            }

                            try
                            {
                                _gerenciamentoServico.insert(gerenciamentoServico);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                                throw;
                            }
                        }
                        // Commits only when every parameter was written; a per-item exception is
                        // logged and passed on, so it triggers the rollback.
                        trans.commit();
                    }
                    catch (Exception e)
                    {
                        // A failed write reaches here already logged by its own catch, so it is
                        // logged twice.
                        trans.rollback();
                        Logger.Logger.error(ToString(), e);
                        throw;
                    }
                }
            }
        }
    }
}
