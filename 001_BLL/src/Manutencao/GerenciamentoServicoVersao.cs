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
        /// Upserts each version by key in one transaction; per-item errors are logged and the
        /// remaining items are still processed.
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
                        // The lookup runs outside the transaction, so keys repeated within the
                        // same list are both seen as new.
                        var obj = (new DAL.Repositorio.Manutencao.GerenciamentoServicoVersao() as Repositorio<Model.Manutencao.GerenciamentoServicoVersao>)?.get(gerenciamentoServicoVersao.key());

                        if (obj != null)
                        {
                            try
                            {
                                _gerenciamentoServicoVersao?.updateAll(gerenciamentoServicoVersao);
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.error(ToString(), e);
                            }
                            // Skips the insert once an existing row has been updated.
                            continue;
                        }

                        try
                        {
                            _gerenciamentoServicoVersao.inserir(gerenciamentoServicoVersao);
                        }
                        catch (Exception e)
                        {
                            Logger.Logger.error(ToString(), e);
                        }
                    }
                    // Reached even after item failures, since those are swallowed, so the rows
                    // that succeeded are committed.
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
}
