/*
 * Handles IntegracaoIntechLog_ProgramacaoEmbarque rows over the generic Repositorio base, pairing
 * key-checked insert and update with an unchecked delete. Each write logs its exception and
 * reports failure by return value. FncIntegracaoIntechLogProgramacaoEmbarqueSelect runs a schema
 * function through executaFuncao for one id and returns its first row as an
 * IntegracaoIntechLogProgramacaoEmbarqueSelect.
 */
using DAL.Repositorio.Base;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;
using Logger;
using DAL.Repositorio.FuncaoSchema.Manutencao;

namespace DAL.Repositorio.Manutencao
{
    public class IntegracaoIntechLog_ProgramacaoEmbarque : Repositorio<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque>
    {
        public IntegracaoIntechLog_ProgramacaoEmbarque() : base() { }

        public IntegracaoIntechLog_ProgramacaoEmbarque(ITransacao trx) : base(trx) { }

        public Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque buscar(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque integracaoIntechLog_ProgramacaoEmbarque)
        {
            return get(integracaoIntechLog_ProgramacaoEmbarque.key());
        }

        public Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque buscarById(long idIntegracao)
        {
            // This matches the Id property, not key(). With no match the result is null.
            return (from x in getWhere(x => x.Id == idIntegracao) select x).FirstOrDefault();
        }

        public List<Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque inserir(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque integracaoIntechLog_ProgramacaoEmbarque)
        {
            // Looking the key up first keeps a second insert of the same key from reaching insert;
            // the existing row is returned instead.
            var step = get(integracaoIntechLog_ProgramacaoEmbarque.key());

            if (step == null)
            {
                try
                {
                    step = insert(integracaoIntechLog_ProgramacaoEmbarque);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    // step is still null here, so a failed insert returns null.
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechLog_ProgramacaoEmbarque :" + integracaoIntechLog_ProgramacaoEmbarque.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque integracaoIntechLog_ProgramacaoEmbarque)
        {
            // The update runs only when a row exists under the key. A missing key gives false with
            // a debug log, and a thrown update gives false with an error log.
            var step = get(integracaoIntechLog_ProgramacaoEmbarque.key());

            if (step != null)
            {
                try
                {
                    update(integracaoIntechLog_ProgramacaoEmbarque);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechLog_ProgramacaoEmbarque :" + integracaoIntechLog_ProgramacaoEmbarque.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.IntegracaoIntechLog_ProgramacaoEmbarque integracaoIntechLog_ProgramacaoEmbarque)
        {
            try
            {
                delete(integracaoIntechLog_ProgramacaoEmbarque);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        /// <summary>
        /// Unlike the Fnc methods on the other integration repositories, this one takes the id as
        /// an int, so it is passed to the function object without a cast.
        /// </summary>
        public IntegracaoIntechLogProgramacaoEmbarqueSelect FncIntegracaoIntechLogProgramacaoEmbarqueSelect(int pIdIntegracaoProgramacaoEmbarque)
        {
            IntegracaoIntechLogProgramacaoEmbarqueSelect retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();

                logParametros.AppendFormat("ID {0}, ", pIdIntegracaoProgramacaoEmbarque);

                // FirstOrDefault keeps one row. No rows, or an exception caught below, both leave
                // retorno null.
                retorno = executaFuncao<IntegracaoIntechLogProgramacaoEmbarqueSelect>(new IntegracaoIntechlogProgramacaoEmbarqueSelect(pIdIntegracaoProgramacaoEmbarque)).FirstOrDefault();

                Logger.Logger.debug(this.ToString(), "Integração Intechlog ProgramacaoEmbarque Select" + logParametros.ToString(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;

        }
    }
}
