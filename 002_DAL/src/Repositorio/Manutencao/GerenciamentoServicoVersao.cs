/*
 * Wraps the generic Repositorio base to read and write GerenciamentoServicoVersao rows by key or
 * by version. A key lookup guards inserir and alterar, so inserting needs the key absent and
 * altering needs it present. Failures are logged and come back as null or false rather than as
 * exceptions, except in buscaListaServico.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using Logger;

namespace DAL.Repositorio.Manutencao
{
    public class GerenciamentoServicoVersao : Repositorio<Model.Manutencao.GerenciamentoServicoVersao>
    {
        public GerenciamentoServicoVersao() : base() { }

        public GerenciamentoServicoVersao(ITransacao trx) : base(trx) { }

        public Model.Manutencao.GerenciamentoServicoVersao buscar(Model.Manutencao.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            return get(gerenciamentoServicoVersao.key());
        }

        public List<Model.Manutencao.GerenciamentoServicoVersao> buscaListaServico(string versaoAtual)
        {
            // The string "0" returns every row. Any other value goes to int.Parse, which throws a
            // FormatException for non-numeric text, and this method does not catch it.
            if (versaoAtual != "0")
            {
                long? sequencia = null;
                var versaoAtualInt = int.Parse(versaoAtual);
                // Example: rows (subRelease 4, sequencia 10), (5, 20) and (7, 30) with versaoAtual
                // "5" give a minimum sequencia of 20. The second query then returns every row with
                // sequencia 20 or more, whatever its subRelease.
                var lista = getWhere(x => x.subReleaseSistema >= versaoAtualInt).ToList();
                if (lista != null && lista.Count() > 0)
                    sequencia = lista == null ? null : (long?)lista.Min(x => x.sequencia);
                if (sequencia != null)
                    return getWhere(x => x.sequencia >= sequencia).ToList();
            }
            else
            {
                return getAll().ToList();
            }

            // This is reached when no row has subReleaseSistema at or above versaoAtual, so the
            // caller gets null rather than an empty list.
            return null;
            
        }

        public List<Model.Manutencao.GerenciamentoServicoVersao> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.GerenciamentoServicoVersao inserir(Model.Manutencao.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            var step = get(gerenciamentoServicoVersao.key());

            if (step == null)
            {
                try
                {
                    step = insert(gerenciamentoServicoVersao);
                    return step;
                }
                catch (Exception ex)
                {
                    // step is still null from the lookup here, so a failed insert returns null.
                    Logger.Logger.error(this.ToString(), ex);
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "GerenciamentoServicoVersao :" + gerenciamentoServicoVersao.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            var step = get(gerenciamentoServicoVersao.key());

            if (step != null)
            {
                try
                {
                    update(gerenciamentoServicoVersao);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "GerenciamentoServicoVersao :" + gerenciamentoServicoVersao.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.GerenciamentoServicoVersao gerenciamentoServicoVersao)
        {
            try
            {
                // deletar skips the key lookup and returns true whenever delete does not throw.
                delete(gerenciamentoServicoVersao);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }
    }
}
