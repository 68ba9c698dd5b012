/*
 * Reads and writes Sac_SolicitacaoDownload rows through the generic Repositorio base, with no
 * custom queries. inserir and alterar look the key up first, so inserting needs the key absent and
 * altering needs it present; deletar skips that lookup. Exceptions are logged and turned into a
 * null or false result.
 */
using DAL.Repositorio.Base;
using Model.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;
using Logger;

namespace DAL.Repositorio.Manutencao
{
    public class Sac_SolicitacaoDownload : Repositorio<Model.Manutencao.Sac_SolicitacaoDownload>
    {
        public Sac_SolicitacaoDownload() : base() { }

        public Sac_SolicitacaoDownload(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The parameter shares its name with the class Sac_SolicitacaoDownload. Inside these
        /// methods that name refers to the argument, not the type.
        /// </summary>
        public Model.Manutencao.Sac_SolicitacaoDownload buscar(Model.Manutencao.Sac_SolicitacaoDownload Sac_SolicitacaoDownload)
        {
            return get(Sac_SolicitacaoDownload.key());
        }

        public List<Model.Manutencao.Sac_SolicitacaoDownload> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.Sac_SolicitacaoDownload inserir(Model.Manutencao.Sac_SolicitacaoDownload Sac_SolicitacaoDownload)
        {
            var step = get(Sac_SolicitacaoDownload.key());

            if (step == null)
            {
                try
                {
                    step = insert(Sac_SolicitacaoDownload);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    // step is still null from the lookup, so a failed insert returns null.
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "Sac_SolicitacaoDownload :" + Sac_SolicitacaoDownload.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.Sac_SolicitacaoDownload Sac_SolicitacaoDownload)
        {
            var step = get(Sac_SolicitacaoDownload.key());

            if (step != null)
            {
                try
                {
                    // This is reached only for an existing key. A thrown update becomes false.
                    update(Sac_SolicitacaoDownload);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "Sac_SolicitacaoDownload :" + Sac_SolicitacaoDownload.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.Sac_SolicitacaoDownload Sac_SolicitacaoDownload)
        {
            try
            {
                // true means only that delete did not throw.
                delete(Sac_SolicitacaoDownload);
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
