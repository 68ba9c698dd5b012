/*
 * Gives key-based and filtered access to GerenciamentoServico_Parametro rows over the generic
 * Repositorio base. buscarByServico finds one parameter by service code and name. The other
 * methods follow the same lookup-then-act pattern: inserir and alterar check the key first, and
 * each write logs its exception and reports failure through its return value.
 */
using DAL.Repositorio.Base;
using Model.FuncaoSchema.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;
using Logger;

namespace DAL.Repositorio.Manutencao
{
    public class GerenciamentoServico_Parametro : Repositorio<Model.Manutencao.GerenciamentoServico_Parametro>
    {
        public GerenciamentoServico_Parametro() : base()
        {
        }

        public GerenciamentoServico_Parametro(ITransacao trx) : base(trx)
        {
        }

        public Model.Manutencao.GerenciamentoServico_Parametro buscar(Model.Manutencao.GerenciamentoServico_Parametro gerenciamentoServico_Parametro)
        {
            return get(gerenciamentoServico_Parametro.key());
        }

        public Model.Manutencao.GerenciamentoServico_Parametro buscarByServico(int idServico, string nomeparamnetro)
        {
            // Both conditions must match. If several rows share the same codigoservico and
            // nomeparametro, only the first one that getWhere yields is returned, and no match
            // yields null.
            return (from x in getWhere(x => x.codigoservico == idServico && x.nomeparametro == nomeparamnetro)
                    select x).FirstOrDefault();
        }

        public List<Model.Manutencao.GerenciamentoServico_Parametro> buscarTodosAtivoInativo()
        {
            // This runs the same unfiltered getAll as buscarTodos.
            return getAll().ToList();
        }

        public List<Model.Manutencao.GerenciamentoServico_Parametro> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.GerenciamentoServico_Parametro inserir(Model.Manutencao.GerenciamentoServico_Parametro gerenciamentoServico_Parametro)
        {
            // A row already stored under the same key is returned as is, with a debug message.
            // Callers therefore cannot tell a fresh insert from a duplicate by the result alone.
            var step = get(gerenciamentoServico_Parametro.key());

            if (step == null)
            {
                try
                {
                    step = insert(gerenciamentoServico_Parametro);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "GerenciamentoServico_Parametro :" + gerenciamentoServico_Parametro.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.GerenciamentoServico_Parametro gerenciamentoServico_Parametro)
        {
            var step = get(gerenciamentoServico_Parametro.key());

            if (step != null)
            {
                try
                {
                    // This is reached only when the key lookup found a row. An exception here is
                    // logged and turns into false.
                    update(gerenciamentoServico_Parametro);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "GerenciamentoServico_Parametro :" + gerenciamentoServico_Parametro.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.GerenciamentoServico_Parametro gerenciamentoServico_Parametro)
        {
            try
            {
                delete(gerenciamentoServico_Parametro);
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
