/*
 * Repository for Model.Manutencao.Sac_SolicitacaoDownloadDocumento built on Repositorio<T>, with
 * buscar, buscarTodos, inserir, alterar and deletar working by key(). Because this repository
 * class has the same simple name as the model, model references are written fully qualified. An
 * unqualified name inside this namespace would resolve to the repository class before the imported
 * Model.Manutencao type. Write failures are logged through Logger and returned as null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using Model.Manutencao;
using DAL.Repositorio.Base;


namespace DAL.Repositorio.Manutencao
{
    public class Sac_SolicitacaoDownloadDocumento : Repositorio<Model.Manutencao.Sac_SolicitacaoDownloadDocumento>, IDisposable
    {
        public Sac_SolicitacaoDownloadDocumento()
        {
        }

        public Sac_SolicitacaoDownloadDocumento(ITransacao trx) : base(trx)
        {
        }

        /// <summary>
        /// The parameter shares the class's name, so inside each method that identifier means the
        /// passed instance, which is why key() is called on it as an instance.
        /// </summary>
        public Model.Manutencao.Sac_SolicitacaoDownloadDocumento buscar(Model.Manutencao.Sac_SolicitacaoDownloadDocumento Sac_SolicitacaoDownloadDocumento)
        {
            return get(Sac_SolicitacaoDownloadDocumento.key()) as Model.Manutencao.Sac_SolicitacaoDownloadDocumento;
        }

        public List<Model.Manutencao.Sac_SolicitacaoDownloadDocumento> buscarTodos()
        {
            // Loads all rows, with no filter.
            return getAll().ToList();
        }

        /// <summary>
        /// Returns the stored row, without inserting, when the key exists; otherwise it returns the
        /// inserted row, or null after a logged insert exception.
        /// </summary>
        public Model.Manutencao.Sac_SolicitacaoDownloadDocumento inserir(Model.Manutencao.Sac_SolicitacaoDownloadDocumento Sac_SolicitacaoDownloadDocumento)
        {
            Model.Manutencao.Sac_SolicitacaoDownloadDocumento _retorno = get(Sac_SolicitacaoDownloadDocumento.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(Sac_SolicitacaoDownloadDocumento);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Sac_SolicitacaoDownloadDocumento :" + Sac_SolicitacaoDownloadDocumento.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// Returns true only when get finds the key and update does not throw; both failure paths
        /// return false.
        /// </summary>
        public bool alterar(Model.Manutencao.Sac_SolicitacaoDownloadDocumento Sac_SolicitacaoDownloadDocumento)
        {
            if (get(Sac_SolicitacaoDownloadDocumento.key()) != null)
                try
                {
                    update(Sac_SolicitacaoDownloadDocumento);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "Sac_SolicitacaoDownloadDocumento :" + Sac_SolicitacaoDownloadDocumento.keyToString() + " Não Existe");
            return false;
        }

        /// <summary>
        /// delete is called without a prior existence check, so false means only that an exception
        /// was caught and logged.
        /// </summary>
        public bool deletar(Model.Manutencao.Sac_SolicitacaoDownloadDocumento Sac_SolicitacaoDownloadDocumento)
        {
            try
            {
                delete(Sac_SolicitacaoDownloadDocumento);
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
