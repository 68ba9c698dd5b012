/*
 * Repository for GerenciamentoServico rows on Repositorio, optionally bound to an ITransacao. It
 * offers two listings: an unfiltered one and one filtered by the ativoInativo flag together with
 * dtinativo. inserir and alterar check the key with get before writing. Write failures are logged
 * and turned into null or false.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio.Manutencao
{

    public class GerenciamentoServico : Repositorio<Model.Manutencao.GerenciamentoServico>, IDisposable
    {
        public GerenciamentoServico() : base() { }

        public GerenciamentoServico(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Uses only key() of the argument for the lookup.
        /// </summary>
        public Model.Manutencao.GerenciamentoServico buscar(Model.Manutencao.GerenciamentoServico gerenciamentoServico)
        {
            return get(gerenciamentoServico.key());
        }
		
        /// <summary>
        /// Returns every row regardless of ativoInativo or dtinativo.
        /// </summary>
        public List<Model.Manutencao.GerenciamentoServico> buscarTodosAtivoInativo()
        {
            return getAll().ToList();
        }
		
        /// <summary>
        /// Keeps rows whose ativoInativo is 1, plus rows with 2 whose dtinativo is at or after the
        /// moment the query is built. For example, a row with 2 and dtinativo tomorrow is kept, the
        /// same row with dtinativo yesterday is dropped, and any other flag value is dropped.
        /// </summary>
        public List<Model.Manutencao.GerenciamentoServico> buscarTodos()
        {
            return getWhere(x => (x.ativoInativo == 1 || (x.ativoInativo == 2 && x.dtinativo >= DateTime.Now))).ToList();
        }

        public Model.Manutencao.GerenciamentoServico inserir(Model.Manutencao.GerenciamentoServico gerenciamentoServico)
        {
            // An existing key short-circuits the insert and the stored row is returned.
            Model.Manutencao.GerenciamentoServico retorno = get(gerenciamentoServico.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "GerenciamentoServico :" + gerenciamentoServico.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(gerenciamentoServico);
                return retorno;
            }
            catch (Exception e)
            {
                // On a failed insert, retorno is still the null from get.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// Returns true only when the key exists and update completes; a missing key and an update
        /// exception both give false.
        /// </summary>
        public bool alterar(Model.Manutencao.GerenciamentoServico gerenciamentoServico)
        {
            bool retorno;
            if (get(gerenciamentoServico.key()) != null)
            {
                try
                {
                    update(gerenciamentoServico);
                    retorno = true; 
                    return retorno;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                    retorno = false;
                    return retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "GerenciamentoServico :" + gerenciamentoServico.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// Deletes without a prior lookup; false only when delete throws.
        /// </summary>
        public bool deletar(Model.Manutencao.GerenciamentoServico gerenciamentoServico)
        {
            try
            {
                delete(gerenciamentoServico);
                return true;
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }
            return false;
        }
    }
}
