namespace Logger.BLL
{
    using global::Logger.DAL.Repositorio;
    using global::Logger.Util.Enums;
    using System;

    /// <summary>
    /// Responsável pela camada de negócios de GerenciamentoServico.cs
    /// </summary>
    public class GerenciamentoServico
    {
        /// <summary>
        /// Inserir um novo registro de GerenciamentoServico.cs no repositário
        /// </summary>
        /// <param name="gerenciamentoServico">Classe de Dados com os dados.</param>
        public void insert(global::Logger.Model.GerenciamentoServico gerenciamentoServico)
        {
            // Each call uses its own repository and context, and the row is saved immediately.
            DAL.Repositorio.GerenciamentoServico repositorio = new DAL.Repositorio.GerenciamentoServico();
            repositorio.insert(gerenciamentoServico);
        }

        /// <summary>
        /// Buscar um registro no repositório através dos dados fornecidos.
        /// </summary>
        /// <param name="serviceCode">Código do Serviço</param>
        /// <returns>Dados da classe de GerenciamentoServico.cs localizada</returns>
        public global::Logger.Model.GerenciamentoServico get(int serviceCode)
        {
            DAL.Repositorio.GerenciamentoServico repositorio = new DAL.Repositorio.GerenciamentoServico();
            // The key is built through the model's key() helper, so the lookup follows the mapped
            // key layout.
            return repositorio.get(new Model.GerenciamentoServico(serviceCode).key());
        }

        /// <summary>
        /// Método responsável por atualizar a migração
        /// </summary>
        /// <param name="codigo">Código do Serviço</param>
        /// <param name="descricao">Descrição do Serviço</param>
        /// <param name="nome">Nome do Serviço</param>
        /// <param name="versao">Versão</param>
        public void atualiza(int codigo, string descricao, string nome, string versao)
        {
            try
            {
                // Reading and updating through the same repository keeps the entity attached to
                // one context, which update needs to detect the changed fields.
                global::Logger.DAL.Repositorio.GerenciamentoServico repositorio = new DAL.Repositorio.GerenciamentoServico();
                global::Logger.Model.GerenciamentoServico gerenciadorServico = repositorio.get(codigo);
                // Name, description and version are overwritten with the given values, even when
                // they are null.
                gerenciadorServico.nome = nome;
                gerenciadorServico.descricao = descricao;
                gerenciadorServico.versao = versao;
                // Each update also stamps the last-run time with the local clock.
                gerenciadorServico.dtUltimaExecucao = DateTime.Now;
                repositorio.update(gerenciadorServico);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Atualiza o status do registro de serviço de gerenciamento
        /// </summary>
        /// <param name="codigo">Código do serviço</param>
        /// <param name="status">Status do serviço</param>
        /// <returns>Void</returns>
        public void atualizaStatus(int codigo, Status status)
        {
            try
            {
                global::Logger.DAL.Repositorio.GerenciamentoServico repositorio = new DAL.Repositorio.GerenciamentoServico();
                // An unknown code makes the next line throw, and the catch below passes that
                // failure on to the caller.
                global::Logger.Model.GerenciamentoServico gerenciadorServico = repositorio.get(codigo);
                gerenciadorServico.status = status;
                // A status change also counts as an execution, so the last-run time moves forward
                // too.
                gerenciadorServico.dtUltimaExecucao = DateTime.Now;
                repositorio.update(gerenciadorServico);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
