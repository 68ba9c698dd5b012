/*
 * Exchanges client, environment, service, log and command data with NorveTor. integraCliente reads
 * the settings row and collects service info plus the status of matching Windows services. It then
 * posts all of this as JSON to the URL from that row. atualizaCliente takes the same structure,
 * finds the client by usuario and senha, and upserts its environments and services in one
 * transaction. The date text format yyyy-MM-dd HHmmss is written by integraCliente and parsed by
 * atualizaCliente, so the two must stay alike.
 */
namespace BLL
{
    using DrateVio.Helpers;
    using Util;
    using DAL;
    using DAL.Repositorio;
    using System.Linq;
    using System.Collections.Generic;
    using Model.FuncaoSchema.Saida;
    using Model.FuncaoSchema.Entrada;
    using Model.FuncaoSchema.Manutencao;
    using System;
    using System.Globalization;
    using System.ServiceProcess;
    using Newtonsoft.Json;

    public class Cliente
    {
        /// <summary>
        /// True when a client row matches both usuario and senha exactly.
        /// </summary>
        public bool login(string usuario, string senha)
        {
            using (DAL.Repositorio.Cliente repositorioCliente = new DAL.Repositorio.Cliente())
                return repositorioCliente.getWhere(x => x.usuario == usuario && x.senha == senha).FirstOrDefault() != null ? true : false;
        }

        /// <summary>
        /// Returns "Sem Login" when no client matches, "Sucesso" after commit, and "Erro" after any
        /// exception, which rolls back all changes. Every repository here shares one transaction,
        /// so environments and services are saved together or not at all.
        /// </summary>
        public string atualizaCliente(NorveTor.Entrada.Cliente cliente)
        {
            ITransacao transacao = new Transacao();
            try
            {
                transacao.begin();
                Model.Cliente clienteUpdate = cliente.toCliente();
                bool atualizarCliente = true;
                DAL.Repositorio.Cliente repositorioCliente = new DAL.Repositorio.Cliente(transacao);
                // The object from toCliente is used only for its usuario and senha. It is replaced
                // by the stored row, so the ids used below come from the database.
                clienteUpdate = repositorioCliente.getWhere(x => x.usuario == clienteUpdate.usuario && x.senha == clienteUpdate.senha).FirstOrDefault();
                if (clienteUpdate == null)
                {
                    Logger.Logger.error(this.ToString(), string.Format("Não foi encontrado um cliente com Usuario {0} ", cliente.usuario));
                    transacao.rollback();
                    return "Sem Login";
                }
                DAL.Repositorio.ClienteAmbiente repositorioClienteAmbiente = new DAL.Repositorio.ClienteAmbiente(transacao);
                foreach (NorveTor.Entrada.ClienteAmbiente clienteAmbiente in cliente.clienteAmbiente)
                {
                    // The flag is reset for each item. True means a row with this client id and
                    // tipoAmbiente exists and is updated with dtAlt. False means a new row is
                    // inserted with ativoInativo 1 and dtinc.
                    atualizarCliente = true;
                    Model.ClienteAmbiente modelClienteAmbiente = repositorioClienteAmbiente.getWhere(x => x.idCliente_id == clienteUpdate.id && x.tipoAmbiente == clienteAmbiente.tipoAmbiente).FirstOrDefault();
                    if (modelClienteAmbiente == null)
                    {
                        atualizarCliente = false;
                        modelClienteAmbiente = new Model.ClienteAmbiente();
                    }
                    // Both the navigation property and the foreign key id are set, for new and
                    // existing rows alike.
                    modelClienteAmbiente.idCliente = clienteUpdate;
                    modelClienteAmbiente.idCliente_id = clienteUpdate.id;
                    modelClienteAmbiente.tipoAmbiente = clienteAmbiente.tipoAmbiente;
                    modelClienteAmbiente.versao = clienteAmbiente.versao;
                    modelClienteAmbiente.release = clienteAmbiente.release;
                    modelClienteAmbiente.subRelease = clienteAmbiente.subRelease;
                    if (atualizarCliente)
                    {
                        modelClienteAmbiente.dtAlt = DateTime.Now;
                        repositorioClienteAmbiente.update(modelClienteAmbiente);
                    }
                    else
                    {
                        modelClienteAmbiente.ativoInativo = 1;
                        modelClienteAmbiente.dtinc = DateTime.Now;
                        repositorioClienteAmbiente.inserir(modelClienteAmbiente);
                    }
                }
                DAL.Repositorio.ClienteServico repositorioClienteServico = new DAL.Repositorio.ClienteServico(transacao);
                CultureInfo provider = CultureInfo.InvariantCulture;
                foreach (NorveTor.Entrada.ClienteServico clienteServico in cliente.clienteServico)
                {
                    // Services are matched by client id and codigoServico; a matching row is
                    // updated, otherwise a new row is inserted with dtinc.
                    atualizarCliente = true;
                    Model.ClienteServico modelClienteServico = repositorioClienteServico.getWhere(x => x.idCliente_id == clienteUpdate.id && x.codigoServico == clienteServico.codigoservico).FirstOrDefault();
                    if (modelClienteServico == null)
                    {
                        atualizarCliente = false;
                        modelClienteServico = new Model.ClienteServico();
                    }
                    modelClienteServico.idCliente = clienteUpdate;
                    modelClienteServico.idCliente_id = clienteUpdate.id;
                    modelClienteServico.nomeServico = clienteServico.nomeservico;
                    // A null value leaves the stored last-run time as it was. Text not in the form
                    // yyyy-MM-dd HHmmss makes ParseExact throw, which rolls back the whole call.
                    if(clienteServico.dtultimaexecucao != null)
                        modelClienteServico.dtultiMaExecucao = DateTime.ParseExact(clienteServico.dtultimaexecucao, "yyyy-MM-dd HHmmss", provider);
                    // Value throws on a null tipo, status, codigoservico or servicoComErro, so
                    // every service sent in must carry all four.
                    modelClienteServico.tipo = clienteServico.tipo.Value;
                    modelClienteServico.status = clienteServico.status.Value;
                    modelClienteServico.codigoServico = clienteServico.codigoservico.Value;
                    modelClienteServico.servicoComErro = clienteServico.servicoComErro.Value;
                    modelClienteServico.versao = clienteServico.versao;
                    if (atualizarCliente)
                    {
                        modelClienteServico.dtAlt = DateTime.Now;
                        repositorioClienteServico.update(modelClienteServico);
                    }
                    else
                    {
                        modelClienteServico.dtinc = DateTime.Now;
                        repositorioClienteServico.inserir(modelClienteServico);
                    }
                }
                transacao.commit();
                return "Sucesso";
            }
            catch (Exception ex)
            {
                transacao.rollback();
                Logger.Logger.error(this.ToString(), ex);
                return "Erro";
            }
        }

        /// <summary>
        /// Runs without a transaction. ultimoIdBuscado is passed to the repository unchanged, and
        /// each returned row is copied field by field into a Log, keeping the repository order. An
        /// empty result gives an empty LogList.
        /// </summary>
        public NorveTor.Entrada.LogList buscaLog(long ultimoIdBuscado)
        {
            DAL.Repositorio.Cliente repositorioCliente = new DAL.Repositorio.Cliente();
            IList<Model.FuncaoSchema.Saida.InformacoesServicoLog> informacoesServicoLogList = repositorioCliente.buscaLog(ultimoIdBuscado);
            NorveTor.Entrada.LogList logList = new NorveTor.Entrada.LogList();
            foreach (Model.FuncaoSchema.Saida.InformacoesServicoLog informacoesServicoLog in informacoesServicoLogList)
            {
                NorveTor.Entrada.Log log = new NorveTor.Entrada.Log();
                log.codigoServico = informacoesServicoLog.codigoServico;
                log.dataHora = informacoesServicoLog.dataHora;
                log.tipoLog = informacoesServicoLog.tipoLog;
                log.rotina = informacoesServicoLog.rotina;
                log.mensagEm = informacoesServicoLog.mensagEm;
                log.conTexto = informacoesServicoLog.conTexto;
                log.tipoDocumento = informacoesServicoLog.tipoDocumento;
                log.grupo = informacoesServicoLog.grupo;
                log.emPresa = informacoesServicoLog.emPresa;
                log.filial = informacoesServicoLog.filial;
                log.unidade = informacoesServicoLog.unidade;
                log.diferenciadorNumero = informacoesServicoLog.diferenciadorNumero;
                log.serie = informacoesServicoLog.serie;
                log.numeroSequencia = informacoesServicoLog.numeroSequencia;
                log.cnpjCpfCodigoEmissor = informacoesServicoLog.cnpjCpfCodigoEmissor;
                log.dtEmissao = informacoesServicoLog.dtEmissao;
                log.usuarioSistema = informacoesServicoLog.usuarioSistema;
                log.computador = informacoesServicoLog.computador;
                log.chaveAcesso = informacoesServicoLog.chaveAcesso;
                log.seq_GerarDocumentoAutomatico = informacoesServicoLog.seq_GerarDocumentoAutomatico;

                logList.add(log);
            }
            
            return logList;
        }

        /// <summary>
        /// Returns the id, type and text of this client's commands that have situacao 2. On any
        /// exception the transaction is rolled back, the error is logged, and the list built so far
        /// is returned, which may be empty. Callers get no error signal.
        /// </summary>
        public List<NorveTor.Entrada.ComandoSQL> buscaComando(NorveTor.Entrada.Cliente cliente)
        {
            ITransacao transacao = new Transacao();
            List<NorveTor.Entrada.ComandoSQL> listaComandoSQL = new List<NorveTor.Entrada.ComandoSQL>();
            try
            {
                transacao.begin();
                Model.Cliente clienteUpdate = cliente.toCliente();
                DAL.Repositorio.Cliente repositorioCliente = new DAL.Repositorio.Cliente(transacao);
                clienteUpdate = repositorioCliente.getWhere(x => x.usuario == clienteUpdate.usuario && x.senha == clienteUpdate.senha).FirstOrDefault();

                DAL.Repositorio.ClienteComando repositorioClientecomando = new DAL.Repositorio.ClienteComando(transacao);
                // ToList reads all matching rows before the loop builds the transfer objects.
                foreach (Model.ClienteComando clienteComando in repositorioClientecomando.getWhere(x => x.idCliente_id == clienteUpdate.id && x.situacao == 2).ToList())
                {
                    NorveTor.Entrada.ComandoSQL comandoSQL = new NorveTor.Entrada.ComandoSQL();
                    comandoSQL.id = clienteComando.id;
                    comandoSQL.tipoComando = clienteComando.tipoComando;
                    comandoSQL.comando = clienteComando.comando;
                    listaComandoSQL.Add(comandoSQL);
                }
                transacao.commit();
                return listaComandoSQL;
            }
            catch (Exception ex)
            {
                transacao.rollback();
                Logger.Logger.error(this.ToString(), ex);
                return listaComandoSQL;
            }
        }

        /// <summary>
        /// Errors are logged and swallowed. The commit comes only after MakeRequest, so a failed
        /// post rolls the transaction back instead.
        /// </summary>
        public void integraCliente(string conexao)
        {
            ITransacao transacao = null;
            try
            {
                transacao = new Transacao(false,conexao);
                // Only the first settings row is used; it supplies the URL, the login and the
                // version numbers that are sent.
                Model.AboutValsalio aboutValsalio = new DAL.Repositorio.AboutValsalio(transacao).getAll().FirstOrDefault();
                RestCliente restCliente = new RestCliente(aboutValsalio.urlNorveTor, Model.MetodoEnvio.POST, "application/json", "setcliente");
                restCliente.login(aboutValsalio.usuarioNorveTor, aboutValsalio.senhaNorveTor);
                NorveTor.Entrada.Cliente cliente = new NorveTor.Entrada.Cliente();
                NorveTor.Entrada.ClienteAmbiente clienteAmbiente = new NorveTor.Entrada.ClienteAmbiente();
                // Usuario, senha and nome go out as empty strings; the login call uses
                // usuarioNorveTor and senhaNorveTor from the settings row.
                cliente.usuario = "";
                cliente.senha = "";
                cliente.nome = "";
                cliente.clienteAmbiente.Add(clienteAmbiente);
                clienteAmbiente.versao = aboutValsalio.versaoSistema;
                clienteAmbiente.release = aboutValsalio.releaseSistema;
                clienteAmbiente.subRelease = aboutValsalio.subReleaseSistema;
                // tipoAmbiente is fixed at 1, and atualizaCliente uses this value to pick which
                // environment row to update.
                clienteAmbiente.tipoAmbiente = 1;
                // The installed services are read once, and every configured service is matched
                // against that snapshot.
                ServiceController[] listService = ServiceController.GetServices();
                foreach (InformacoesServico servico in new DAL.Repositorio.ClienteServico(transacao).buscaInformacoesServico())
                {
                    // The name to look for is the "NomeServicoIniciais" parameter prefix plus the
                    // configured name. It is compared case-insensitively by upper-casing both
                    // sides.
                    string nomeServico = Logger.Logger.buscaParametro("NomeServicoIniciais") + servico.nome;
                    ServiceController controller = listService.Where(x => x.ServiceName.ToUpper().Equals(nomeServico.ToUpper())).FirstOrDefault();
                    NorveTor.Entrada.ClienteServico clienteServico = new NorveTor.Entrada.ClienteServico();
                    clienteServico.id = 0;
                    clienteServico.idCliente = 0;
                    clienteServico.nomeservico = servico.nome;
                    // Status stays 0 when no installed service matches. Otherwise it is the
                    // ServiceControllerStatus value as an int, for example 1 for Stopped or 4 for
                    // Running.
                    clienteServico.status = 0;
                    if (controller != null)
                    {
                        clienteServico.status = (int)controller.Status;
                    }
                    clienteServico.codigoservico = servico.codigoServico;
                    // A null last-run time is sent as null; this is the same format
                    // atualizaCliente parses back.
                    clienteServico.dtultimaexecucao = servico.dtultiMaExecucao != null ? servico.dtultiMaExecucao.Value.ToString("yyyy-MM-dd HHmmss") : null;
                    // A null tipo or servicoComErro is sent as 0, so the Value reads in
                    // atualizaCliente do not fail on them.
                    clienteServico.tipo = servico.tipo == null ? 0 : servico.tipo.Value;
                    clienteServico.ativoInativo = 1;
                    clienteServico.servicoComErro = servico.servicoComErro == null ? 0 : servico.servicoComErro.Value;
                    clienteServico.versao = servico.versao;
                    cliente.clienteServico.Add(clienteServico);
                }

                // The client, its environment and the whole service list are sent as one indented
                // JSON body.
                restCliente.postDados = JsonConvert.SerializeObject(cliente, Formatting.Indented);
                restCliente.MakeRequest();
                transacao.commit();
            }
            catch (Exception ex)
            {
                transacao.rollback();
                Logger.Logger.error(this.ToString(), ex);
            }
        }

    }
}
