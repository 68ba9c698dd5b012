using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model.Manutencao;
using System;
using System.Collections.Generic;

namespace BLL.Manutencao
{
    /// <summary>
    /// Business wrapper over the service repository; it adds the transaction and the choice between
    /// insert and update.
    /// </summary>
    public class GerenciamentoServico
    {
        public List<Model.Manutencao.GerenciamentoServico> buscaListaServico()
        {
            return new DAL.Repositorio.Manutencao.GerenciamentoServico().buscarTodosAtivoInativo();
        }

        /// <summary>
        /// Upserts each item by key inside one transaction; a failure on one item is logged, the
        /// whole list is rolled back and the exception is passed on to the caller.
        /// </summary>
        public void incluirAtualizarRegistros(List<Model.Manutencao.GerenciamentoServico> gerenciamentoServicoList)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {

                DAL.Repositorio.Manutencao.GerenciamentoServico _gerenciamentoServico = new DAL.Repositorio.Manutencao.GerenciamentoServico(trans);
                try
                {
                    foreach (var gerenciamentoServico in gerenciamentoServicoList)
                    {
                        // The existence check uses the transaction's repository, so it also sees
                        // rows written earlier in this loop.
                        var obj = (_gerenciamentoServico as Repositorio<Model.Manutencao.GerenciamentoServico>)?.get(gerenciamentoServico.key());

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
                            // An existing key is only updated; continue skips the insert below.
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
                    // Reached only when every item was written; a failed item goes on to the
                    // outer catch, which rolls the whole list back.
                    trans.commit();
                }
                catch (Exception e)
                {
                    trans.rollback();
                    Logger.Logger.error(ToString(), e);
                    throw;
                }
            }


        }
    }
}
