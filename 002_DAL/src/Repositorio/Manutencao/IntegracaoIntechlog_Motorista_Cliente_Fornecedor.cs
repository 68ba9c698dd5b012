/*
 * Handles IntegracaoIntechlog_Motorista_Cliente_Fornecedor rows over the generic Repositorio base
 * and runs two schema functions through executaFuncao. The key-based methods follow the usual
 * pattern: inserir and alterar look the key up first, deletar does not, and each write turns an
 * exception into a logged null or false. FncIntegracaoIntechlogMotCliForSelect returns one
 * IntegracaoIntechlogMotCliForSelect row for an id. FncIntegracaoIntechlogCadastrosPendeteEnvio
 * returns every row of a pending-records function that takes no arguments.
 */
using DAL.Repositorio.Base;
using Model.FuncaoSchema.Manutencao;
using Model.Manutencao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Logger;
using DAL.Repositorio.FuncaoSchema.Manutencao;

namespace DAL.Repositorio.Manutencao
{
    public class IntegracaoIntechlog_Motorista_Cliente_Fornecedor : Repositorio<Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor>
    {
        public IntegracaoIntechlog_Motorista_Cliente_Fornecedor() : base() { }

        public IntegracaoIntechlog_Motorista_Cliente_Fornecedor(ITransacao trx) : base(trx) { }

        public Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor buscar(Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor integracaoIntechlog_Motorista_Cliente_Fornecedor)
        {
            return get(integracaoIntechlog_Motorista_Cliente_Fornecedor.key());
        }

        public Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor buscarById(long idIntegracao)
        {
            // This queries by Id rather than key(). FirstOrDefault returns null when nothing
            // matches.
            return (from x in getWhere(x => x.Id == idIntegracao) select x).FirstOrDefault();
        }

        public List<Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor inserir(Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor integracaoIntechlog_Motorista_Cliente_Fornecedor)
        {
            // When this lookup finds a row, the insert is skipped and that stored row is returned
            // with a debug message.
            var step = get(integracaoIntechlog_Motorista_Cliente_Fornecedor.key());

            if (step == null)
            {
                try
                {
                    step = insert(integracaoIntechlog_Motorista_Cliente_Fornecedor);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    // step is still null from the lookup, so the caller gets null.
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechlog_Motorista_Cliente_Fornecedor :" + integracaoIntechlog_Motorista_Cliente_Fornecedor.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor integracaoIntechlog_Motorista_Cliente_Fornecedor)
        {
            var step = get(integracaoIntechlog_Motorista_Cliente_Fornecedor.key());

            if (step != null)
            {
                // This is reached only for an existing key. Any exception from update becomes
                // false.
                try
                {
                    update(integracaoIntechlog_Motorista_Cliente_Fornecedor);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "integracaoIntechLog_Coleta :" + integracaoIntechlog_Motorista_Cliente_Fornecedor.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.IntegracaoIntechlog_Motorista_Cliente_Fornecedor integracaoIntechlog_Motorista_Cliente_Fornecedor)
        {
            try
            {
                // There is no existence check, so true means only that delete did not throw.
                delete(integracaoIntechlog_Motorista_Cliente_Fornecedor);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        public IntegracaoIntechlogMotCliForSelect FncIntegracaoIntechlogMotCliForSelect(long pIdIntegracao)
        {
            IntegracaoIntechlogMotCliForSelect retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();

                logParametros.AppendFormat("ID {0}, ", pIdIntegracao);

                // The long id is cast to int for IntegracaoIntechlogProgramacaoMotCliForSelect.
                // Only the first returned row is kept, and an empty result gives null.
                retorno = executaFuncao<IntegracaoIntechlogMotCliForSelect>(new IntegracaoIntechlogProgramacaoMotCliForSelect((int)pIdIntegracao)).FirstOrDefault();

                Logger.Logger.debug(this.ToString(), "Integração Intechlog Motorista Cliente Fornecedor Select" + logParametros.ToString(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;

        }

        /// <summary>
        /// Model.FuncaoSchema.Manutencao and DAL.Repositorio.FuncaoSchema.Manutencao, both imported
        /// above, each define an IntegracaoIntechlog_CadastrosPendenteEnvio. The row type and the
        /// function object are therefore spelled with full names to tell them apart.
        /// </summary>
        public List<Model.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio> FncIntegracaoIntechlogCadastrosPendeteEnvio()
        {
            List<Model.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio> retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();
                // The function object takes no parameters, so the whole pending list comes back.
                // If executaFuncao throws, the method returns null rather than an empty list, so
                // callers have to check for null.
                retorno = executaFuncao<Model.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio>(new DAL.Repositorio.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio()).ToList();

                Logger.Logger.debug(this.ToString(), "Integração Intechlog Cadastros Pendetes Envio" + logParametros.ToString(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;

        }
    }
}
