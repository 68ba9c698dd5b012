using DAL;
using DAL.Repositorio.Base;
using Logger;
using Model.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Manutencao
{
    /// <summary>
    /// Business wrapper for service versions, with the same upsert-in-transaction pattern as the
    /// service list.
    /// </summary>
    public class GerenciamentoServicoVersao
    {
        public List<Model.Manutencao.GerenciamentoServicoVersao> buscaListaServico(string versaoAtual)
        {
            return new DAL.Repositorio.Manutencao.GerenciamentoServicoVersao().buscaListaServico(versaoAtual);
        }

        /// <summary>
        /// Returns true only when at least one version row exists; an empty table gives false.
        /// </summary>
        public bool verificaListaservico()
        {
            var servicos = new DAL.Repositorio.Manutencao.GerenciamentoServicoVersao().getAll().ToList();

            if (servicos == null)
                return false;

            return servicos.Count() > 0;
        }

        /// <summary>
        /// Upserts each version by key in one transaction; a per-item error is logged, the whole
        /// list is rolled back and the exception is passed on to the caller.
        /// </summary>
        public void incluirAtualizarRegistros(List<Model.Manutencao.GerenciamentoServicoVersao> gerenciamentoServicoVersaoList)
        {
            var trans = new DAL.Transacao();
            using (trans.begin())
            {

                DAL.Repositorio.Manutencao.GerenciamentoServicoVersao _gerenciamentoServicoVersao = new DAL.Repositorio.Manutencao.GerenciamentoServicoVersao(trans);
                try
                {
                    foreach (var gerenciamentoServicoVersao in gerenciamentoServicoVersaoList)
                    {
                        // The lookup runs inside the transaction, so a key repeated within the
                        // same list is updated the second time.
                        var obj = (_gerenciamentoServicoVersao as Repositorio<Model.Manutencao.GerenciamentoServicoVersao>)?.get(gerenciamentoServicoVersao.key());

                        if (obj != null)
                        {
                            try
                            {
                                _gerenciamentoServicoVersao?.updateAll(gerenciamentoServicoVersao);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                                throw;
                            }
                            // Skips the insert once an existing row has been updated.
                            continue;
                        }

                        try
                        {
                            _gerenciamentoServicoVersao.insert(gerenciamentoServicoVersao);
                        }
                        catch (Exception e)
                        {
                            Logger.Logger.error(ToString(), e);
                            throw;
                        }
                    }
                    // Reached only when every item was written; an item failure is passed on to
                    // the outer catch, which rolls the whole list back.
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
