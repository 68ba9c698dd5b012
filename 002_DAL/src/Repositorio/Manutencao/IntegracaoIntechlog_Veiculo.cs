/*
 * Handles IntegracaoIntechlog_Veiculo rows over the generic Repositorio base and runs two schema
 * functions through executaFuncao. inserir and alterar check the key before writing, deletar does
 * not, and each write returns null or false after logging an exception.
 * FncIntegracaoIntechlogVeiculoSelect returns the first IntegracaoIntechlogVeiculoSelect row for
 * an id. FncIntegracaoIntechlogCadastrosPendeteEnvio runs the same parameterless pending-records
 * function as IntegracaoIntechlog_Motorista_Cliente_Fornecedor.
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
    public class IntegracaoIntechlog_Veiculo : Repositorio<Model.Manutencao.IntegracaoIntechlog_Veiculo>
    {
        public IntegracaoIntechlog_Veiculo() : base() { }

        public IntegracaoIntechlog_Veiculo(ITransacao trx) : base(trx) { }

        public Model.Manutencao.IntegracaoIntechlog_Veiculo buscar(Model.Manutencao.IntegracaoIntechlog_Veiculo integracaoIntechlog_Veiculo)
        {
            return get(integracaoIntechlog_Veiculo.key());
        }

        public Model.Manutencao.IntegracaoIntechlog_Veiculo buscarById(long idIntegracao)
        {
            // This filters on Id rather than key() and returns null when no row matches.
            return (from x in getWhere(x => x.Id == idIntegracao) select x).FirstOrDefault();
        }

        public List<Model.Manutencao.IntegracaoIntechlog_Veiculo> buscarTodos()
        {
            return getAll().ToList();
        }

        public Model.Manutencao.IntegracaoIntechlog_Veiculo inserir(Model.Manutencao.IntegracaoIntechlog_Veiculo integracaoIntechlog_Veiculo)
        {
            // A row already stored under this key is returned unchanged with a debug message, and
            // insert is not called.
            var step = get(integracaoIntechlog_Veiculo.key());

            if (step == null)
            {
                try
                {
                    step = insert(integracaoIntechlog_Veiculo);
                    return step;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    // A failed insert leaves step null, and that null is what is returned.
                    return step;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechlog_Veiculo :" + integracaoIntechlog_Veiculo.keyToString() + " Já existe", null);
            return step;
        }

        public bool alterar(Model.Manutencao.IntegracaoIntechlog_Veiculo integracaoIntechlog_Veiculo)
        {
            var step = get(integracaoIntechlog_Veiculo.key());

            if (step != null)
            {
                try
                {
                    // This runs only when the key lookup found a row. An exception makes the
                    // method return false.
                    update(integracaoIntechlog_Veiculo);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Logger.error(this.ToString(), ex);
                    return false;
                }
            }
            else
                Logger.Logger.debug(this.ToString(), "IntegracaoIntechlog_Veiculo :" + integracaoIntechlog_Veiculo.keyToString() + " Não Existe", null);
            return false;
        }

        public bool deletar(Model.Manutencao.IntegracaoIntechlog_Veiculo integracaoIntechlog_Veiculo)
        {
            try
            {
                // This returns true whenever delete does not throw; there is no prior lookup.
                delete(integracaoIntechlog_Veiculo);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return false;
        }

        public IntegracaoIntechlogVeiculoSelect FncIntegracaoIntechlogVeiculoSelect(long pIdIntegracao)
        {
            IntegracaoIntechlogVeiculoSelect retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();

                logParametros.AppendFormat("ID {0}, ", pIdIntegracao);

                // The long id is cast to int for IntegracaoIntechlogProgramacaoVeiculoSelect.
                // FirstOrDefault returns null for an empty result, which is the same value left in
                // retorno when an exception is caught.
                retorno = executaFuncao<IntegracaoIntechlogVeiculoSelect>(new IntegracaoIntechlogProgramacaoVeiculoSelect((int)pIdIntegracao)).FirstOrDefault();

                Logger.Logger.debug(this.ToString(), "Integração Intechlog Veiculo Select" + logParametros.ToString(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
            }
            return retorno;

        }

        public List<Model.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio> FncIntegracaoIntechlogCadastrosPendeteEnvio()
        {
            List<Model.FuncaoSchema.Manutencao.IntegracaoIntechlog_CadastrosPendenteEnvio> retorno = null;
            try
            {
                System.Text.StringBuilder logParametros = new System.Text.StringBuilder();
                // This matches the call on IntegracaoIntechlog_Motorista_Cliente_Fornecedor. Full
                // names separate the model row type from the function object of the same name, and
                // an exception leaves the result null rather than an empty list.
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
