/*
 * Repository for Model.Integracao.CadastroIntegracao built on Repositorio<T>. Lookups go through
 * get with the entity's key(), and writes go through the inherited insert, update and delete. Each
 * write method catches exceptions, logs them through Logger and reports failure through its return
 * value, null or false, instead of throwing. One constructor passes an ITransacao to the base, and
 * the other relies on the base's parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Base;
using DAL.Repositorio.Base;

namespace DAL.Repositorio.Integracao
{
    public class CadastroIntegracao : Repositorio<Model.Integracao.CadastroIntegracao>, IDisposable
    {
        public CadastroIntegracao()
        {
        }

        public CadastroIntegracao(ITransacao trx) : base(trx)
        {
        }

        public Model.Integracao.CadastroIntegracao buscar(Model.Integracao.CadastroIntegracao cadastro)
        {
            return get(cadastro.key()) as Model.Integracao.CadastroIntegracao;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, every row with ativoInativo 1 is kept, plus
        /// rows with value 2 whose dtinativo is now or later. For example, value 2 with dtinativo
        /// tomorrow is kept and value 2 with dtinativo yesterday is dropped.
        /// </summary>
        public List<Model.Integracao.CadastroIntegracao> buscarTodos()
        {
            return getWhere(x => x.ativoInativo == 1 || x.ativoInativo == 2 && x.dtinativo >= DateTime.Now).ToList();
        }

        /// <summary>
        /// Returns the newly inserted entity, or the stored one when the key already exists (the
        /// input is not written then), or null when insert throws.
        /// </summary>
        public Model.Integracao.CadastroIntegracao inserir(Model.Integracao.CadastroIntegracao cadastro)
        {
            Model.Integracao.CadastroIntegracao _retorno = get(cadastro.key());

            if (_retorno == null)
            {
                try
                {
                    _retorno = insert(cadastro);
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return _retorno;
                }
            }
            else
            {
                Logger.Logger.debug(this.ToString(), "Cadastro :" + cadastro.keyToString() + " Já existe");
                return _retorno;
            }
            return _retorno;
        }

        /// <summary>
        /// Returns true only when the key exists and update does not throw; an unknown key logs at
        /// debug level.
        /// </summary>
        public bool alterar(Model.Integracao.CadastroIntegracao cadastro)
        {
            if (get(cadastro.key()) != null)
                try
                {
                    update(cadastro);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            else
                Logger.Logger.debug(this.ToString(), "Cadastro :" + cadastro.keyToString() + " Não Existe");
            return false;
        }

        public bool deletar(Model.Integracao.CadastroIntegracao cadastro)
        {
            try
            {
                delete(cadastro);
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
