/*
 * Repository for Trajeto rows on Repositorio, with an optional shared ITransacao. It adds a
 * listing filtered by ativoInativo and dtinativo. inserir and alterar check the key before
 * writing, and the write methods log failures instead of throwing. It also queries the last
 * vehicle for a manifest through a database function that takes group, company, branch, unit,
 * vehicle and period.
 */
using DAL.Repositorio.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Repositorio
{
    public class Trajeto : Repositorio<Model.Trajeto>, IDisposable
    {
        public Trajeto() : base() { }
        public Trajeto(ITransacao trx) : base(trx) { }

        /// <summary>
        /// Looks up by the argument's key() only.
        /// </summary>
        public Model.Trajeto buscar(Model.Trajeto trajeto)
        {
            return get(trajeto.key());
        }
		
        /// <summary>
        /// Returns rows with ativoInativo 1, plus rows with 2 whose dtinativo has not yet passed;
        /// for example a row with 2 and dtinativo last week is left out.
        /// </summary>
        public List<Model.Trajeto> buscarTodos()
        {
            return getWhere(x => (x.ativoInativo == 1 || (x.ativoInativo == 2 && x.dtinativo >= DateTime.Now))).ToList();
        }

        public Model.Trajeto inserir(Model.Trajeto trajeto)
        {
            // An existing key returns the stored row and skips insert.
            Model.Trajeto retorno = get(trajeto.key());
            if (retorno != null)
            {
                Logger.Logger.debug(this.ToString(), "Trajeto :" + trajeto.keyToString() + " Já existe");
                return retorno;
            }
            try
            {
                retorno = insert(trajeto);
                return retorno;
            }
            catch (Exception e)
            {
                // retorno is still null here, so a failed insert returns null.
                Logger.Logger.error(this.ToString(), e);
                return retorno;
            }
        }

        /// <summary>
        /// Returns true only after a successful update of an existing key; otherwise false.
        /// </summary>
        public bool alterar(Model.Trajeto trajeto)
        {
            bool retorno;
            if (get(trajeto.key()) != null)
            {
                try
                {
                    update(trajeto);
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
                Logger.Logger.debug(this.ToString(), "Trajeto :" + trajeto.keyToString() + " Não Existe");
                return false;
            }
        }

        /// <summary>
        /// delete runs without checking existence; false only if it throws.
        /// </summary>
        public bool deletar(Model.Trajeto trajeto)
        {
            try
            {
                delete(trajeto);
                return true;
            }
            catch (Exception e)
            {
                Logger.Logger.error(this.ToString(), e);
            }
            return false;
        }

        /// <summary>
        /// Returns the first row from the ManifestoBuscaUltimoVeiculo function, or null when it
        /// returns none; exceptions are not caught here.
        /// </summary>
        public Model.FuncaoSchema.Saida.ManifestoBuscaUltimoVeiculo buscaUltimoVeiculo(int grupo, int emPresa, int filial, int unidade, string veiculo, DateTime periodo)
        {
            return executaFuncao<Model.FuncaoSchema.Saida.ManifestoBuscaUltimoVeiculo>(new FuncaoSchema.ManifestoBuscaUltimoVeiculo(grupo, emPresa, filial, unidade, veiculo, periodo)).FirstOrDefault();
        }
    }
}
