/*
 * Processes a queue of pending e-mail rows for occurrences. ProcessaFilaExportacao fetches pending
 * rows in batches and runs each one on a background task, with a configured cap on concurrent
 * tasks; each row is marked as processing and then as success or exception. For each row,
 * gerarMensagem loads the matching e-mail configuration, runs its stored query with values taken
 * from the row, and fills the subject and body placeholders from the row and the first result row.
 * gravaArquivoExportacao then stores the message as an export record, rewriting matching links
 * through a remote encryption service and attaching stored files, zipped or not. The running-task
 * counter is changed only under one static lock, which also guards the check-and-set of the idle
 * flag when a pass starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DAL;
using Model;
using Model.Arquivo;
using Model.Enums;
using Newtonsoft.Json.Linq;
using Util;

namespace BLL {

    /// <summary>
    /// Holds per-instance dispatch state, so a second instance keeps its own counter and idle flag.
    /// All instances still share the static lock object.
    /// </summary>
    public class GeracaoEmailOcorrencia {

        /// <summary>
        /// Root under which InserirArquivoBinario creates the "arquivosgerados" folder path for
        /// temporary attachment files.
        /// </summary>
        private string _DiretorioBase = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// True means no pass is running. It starts true so the first call to
        /// ProcessaFilaExportacao can proceed, and it is set back to true when a pass ends or
        /// fails.
        /// </summary>
        private bool _stoped { get; set; } = true;
        /// <summary>
        /// Passed to every buscaFilaPendente call. It turns false as soon as any pass meets its
        /// first item and stays false for the life of this instance, so only the fetches before
        /// that point see true.
        /// </summary>
        private bool primeiraExecucao = true;
        /// <summary>
        /// Number of queue items whose background task has been started and not yet released. The
        /// dispatcher compares it with the thread limit and waits on it between batches.
        /// </summary>
        private int runningTasks = 0;
        /// <summary>
        /// Static, so this one lock object is shared by every instance of the class, even though
        /// the counter and flag it guards are per instance.
        /// </summary>
        private static object runningTasksLock = new object();

        /// <summary>
        /// The counter is changed under the shared lock.
        /// </summary>
        private void AddTask() {
            lock (runningTasksLock) {
                runningTasks++;
            }
        }

        /// <summary>
        /// Used only by the error path of ProcessaFilaExportacao. It drops the count to zero and
        /// marks the processor idle, so a later call can start a new pass even if tasks were still
        /// counted.
        /// </summary>
        private void RemoveAllTask() {
            lock (runningTasksLock) {
                runningTasks = 0;
            }
            // This is read after the lock is released. Right after the reset the count is zero, so
            // the idle flag is set.
            if (runningTasks <= 0) {
                _stoped = true;
            }
        }

        /// <summary>
        /// Never lets the count go below zero.
        /// </summary>
        private void RemoveTask() {
            lock (runningTasksLock) {
                if (runningTasks > 0) {
                    runningTasks--;
                }
            }
        }

        public void ProcessaFilaExportacao() {

            // Re-entry guard: while a pass runs, between batches too, a new call returns at once
            // instead of starting a second pass over the same queue. The flag is tested and set
            // under the lock, and set back when the pass ends.
            lock (runningTasksLock) {
                if (!_stoped) {
                    return;
                }
                _stoped = false;
            }

            try {
                // Reads the concurrency limit from the NUMEROTHREAD parameter. An empty value
                // gives 5, and "8" gives 8. A non-numeric value throws FormatException, which the
                // outer catch logs, ending the pass.
                int numeroThread = Logger.Logger.buscaParametro("NUMEROTHREAD") == "" ? 5 : int.Parse(Logger.Logger.buscaParametro("NUMEROTHREAD"));
                // This repository instance is used only for fetching batches. Each task creates
                // its own instance for reading and updating its row.
                var r = new DAL.Repositorio.OcorrenciaFilaEmail();

                // The first batch is fetched with the current first-run flag, which is true only
                // if no earlier pass has met an item.
                List<OcorrenciaFilaEmail> lista = r.buscaFilaPendente(primeiraExecucao);

                // Each loop runs one batch: start tasks up to the limit, wait for all of them,
                // then fetch again. The pass ends only when a fetch returns an empty or null list.
                do {

                    // Items are started oldest first by dtinc, so when the limit cuts a batch
                    // short, the newest items are the ones left for the next fetch.
                    foreach (var item in lista.OrderBy(x => x.dtinc)) {
                        primeiraExecucao = false;

                        // The check is made before each start, and tasks finishing during this
                        // foreach lower the count. So at most numeroThread tasks run at once. For
                        // example, with a limit of 5 and 12 pending items, starting stops once 5
                        // are running and none has finished; the rest come back in the next fetch.
                        if (this.runningTasks >= numeroThread) {
                            break;
                        }

                        try {

                            // The slot is taken before the task is scheduled, so the limit check
                            // for the next item already counts this one.
                            AddTask();
                           
                            // The task captures the loop variable item. It reloads the row by id
                            // so it works on current database state rather than on the batch copy.
                            Task.Factory.StartNew(() => {
                                var r2 = new DAL.Repositorio.OcorrenciaFilaEmail();
                                var emailitem = r2.@get(item.id);

                                try {
                                    // The row is saved as processing before the message is built,
                                    // so its state in the database shows the work under way while
                                    // gerarMensagem runs.
                                    emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.PROCESSANDO;
                                    r2.update(emailitem);

                                    // Stores the id of the export record that gerarMensagem
                                    // creates. Any exception from configuration lookup, query,
                                    // placeholders or export storage goes to the catch below.
                                    emailitem.idExportacaoArquivo = gerarMensagem(emailitem);
                                    // Clears any error text left by an earlier failed attempt on
                                    // this row.
                                    emailitem.logEnvio = null;
                                    emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.SUCESSO;

                                } catch (Exception err) {
                                    emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.EXCECAO;
                                    // Builds a one-entry JSON-like log keyed "999". Double quotes
                                    // in the message become single quotes so they don't end the
                                    // string early; for example, Erro "x" becomes { "999" : "Erro
                                    // 'x'"}.
                                    emailitem.logEnvio = "{ \"999\" : \"" + err.Message.Replace("\"", "'")  + "\"}";
                                    Logger.Logger.error(this.ToString(), err);

                                } finally {
                                    // Releases the slot on success and on failure alike, so the
                                    // dispatcher's wait loop can end.
                                    RemoveTask();
                                }

                                // Persists the final SUCESSO or EXCECAO state and the log text set
                                // in the try or catch above.
                                r2.update(emailitem);
                            });

                        } catch (Exception ex) {
                            // Scheduling failed after AddTask took a slot, so the slot is given
                            // back here to keep the count matching the tasks actually running.
                            RemoveTask();
                            Logger.Logger.error(this.ToString(), ex);
                        }

                    }

                    // Waits until every task started in this batch has released its slot. The
                    // sleep grows with the load: with 3 running it sleeps 3000 ms before checking
                    // again.
                    while (runningTasks > 0)
                    {
                        Thread.Sleep(1000 * runningTasks);
                    }
                    // Fetches the next batch. Rows still pending, including items left out by the
                    // limit, come back here.
                    lista = r.buscaFilaPendente(primeiraExecucao);

                } while (lista?.Count > 0);

                // Marks the pass as finished so the next call to ProcessaFilaExportacao can start
                // one.
                _stoped = true;
            }
            catch (Exception ex) {
                _stoped = true;
                // On an unexpected error the counter is forced to zero and the idle flag is set,
                // so the next call is not blocked by a stale count.
                RemoveAllTask();
                Logger.Logger.error(this.ToString(), ex);
            }
        }

        /// <summary>
        /// Builds the subject and body for one queue row and returns the id of the stored export
        /// record. Every failure is raised as an exception, which the caller records on the row as
        /// EXCECAO.
        /// </summary>
        public long gerarMensagem(OcorrenciaFilaEmail ocorrenciaFilaEmail)
        {
            // The transaction is given to the configuration repository and disposed when the
            // method returns or throws.
            using (var trx = new Transacao())
            {

                DAL.Repositorio.OcorrenciaEmailConfiguracao ocorrencia = new DAL.Repositorio.OcorrenciaEmailConfiguracao(trx);
                // Lookup key for the configuration: the row's grupo, empresa, ocorrencia and
                // source document type.
                Model.OcorrenciaEmailConfiguracao ocorrenciaEmailConfiguracao = new Model.OcorrenciaEmailConfiguracao()
                {
                    grupo = ocorrenciaFilaEmail.grupo,
                    empresa = ocorrenciaFilaEmail.empresa,
                    ocorrencia_id = ocorrenciaFilaEmail.ocorrencia,
                    tipoDocumento = ocorrenciaFilaEmail.tipoDocumentoOrigem,
                };

                ocorrenciaEmailConfiguracao = ocorrencia.buscar(ocorrenciaEmailConfiguracao);

                // A missing configuration stops the row with a descriptive error rather than a
                // null reference later on.
                if( ocorrenciaEmailConfiguracao == null) {
                    throw new Exception("Erro ao buscar configuração, nenhuma configuração encontrada");           
                }

                // A configuration with ativoInativo equal to 2 is rejected only once dtinativo has
                // passed. With a dtinativo still in the future, it is used as usual.
                if (ocorrenciaEmailConfiguracao.ativoInativo == 2) {
                    if (ocorrenciaEmailConfiguracao.dtinativo < DateTime.Now) {
                        throw new Exception("Erro ao buscar configuração, configuração inativa");
                    }   
                }

                // Replaces the row's body with whatever buscaLinkPosicaoVeiculo returns for this
                // row id. That text is the template whose placeholders are filled below.
                ocorrenciaFilaEmail.emailConteudo = ocorrencia.buscaLinkPosicaoVeiculo(ocorrenciaFilaEmail.id);
                

                // Must run before replaceQuery. It finds the "{? PARAM name}" markers in the
                // query, and those markers are gone once replaceQuery has rewritten them.
                Dictionary<string, object> parametros = montaParametroQuery(ocorrenciaEmailConfiguracao.emailQuery, ocorrenciaFilaEmail);
                // Turns each known marker into a named parameter. For example, "where ocorrencia =
                // {? PARAM ocorrencia}" becomes "where ocorrencia = @pocorrencia", matched by the
                // "@pocorrencia" entry built above.
                ocorrenciaEmailConfiguracao.emailQuery = replaceQuery(ocorrenciaEmailConfiguracao.emailQuery);

                List<IDictionary<string, object>> lista = new List<IDictionary<string, object>>();

                try
                {
                    // Any database error is wrapped with a prefix so the row's log shows it came
                    // from the configured query.
                    lista = ocorrencia.executa(ocorrenciaEmailConfiguracao.emailQuery, parametros);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao executar a query : " + ex.Message);
                }

                // At least one row is required, because only the first result row feeds the "{?
                // QUERY column}" placeholders below.
                if (lista.Count <= 0)
                {
                    throw new Exception("Erro ao executar a query, nenhum resultado foi encontrado");
                }

                // Subject and body are filled from the same first row. Because of the count check
                // above, FirstOrDefault is never null here.
                ocorrenciaFilaEmail.emailAssunto = trocarParametrosEmail(ocorrenciaFilaEmail.emailAssunto, ocorrenciaFilaEmail, lista?.FirstOrDefault());
                ocorrenciaFilaEmail.emailConteudo = trocarParametrosEmail(ocorrenciaFilaEmail.emailConteudo, ocorrenciaFilaEmail, lista?.FirstOrDefault());

                // The export record, with its attachments, is stored outside this method's
                // transaction block, through its own repository and transaction.
                return gravaArquivoExportacao(ocorrenciaFilaEmail);

            }
        }

        protected List<string> getLink(string txt)
        {
            Regex regex = new Regex(@"http://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?", RegexOptions.IgnoreCase);

            // Returns an empty list when the text has no match. A null text throws from Matches.
            MatchCollection matches = regex.Matches(txt);
            var urls = new List<string>();

            foreach (Match match in matches)
            {
                urls.Add(match.Value);
            }

            return urls;
        }

        public Dictionary<string, object> montaParametroQuery(string query,OcorrenciaFilaEmail ocorrenciaFilaEmail )
        {
            var parametros = new Dictionary<string, object>();

            // The names are compared case-sensitively against the lowercase cases below, so a
            // marker spelled with capitals gets no parameter.
            foreach (var parametro in query.GetSubStrings("{? PARAM ", "}"))
            {
                // A name used more than once in the query is added only once. A second Add with
                // the same key would throw.
                if (parametros.Where(j => j.Key == "@p" + parametro).Count() == 0)
                {
                    // Missing nullable numbers are sent as 0, so the query receives a value
                    // instead of a database null. The fields passed as they stand (type, group,
                    // company, branch, unit, sequence number, occurrence, invoice number) are not
                    // defaulted.
                    switch (parametro)
                    {
                        case "tipodocumentoorigem":
                            {
                                parametros.Add("@ptipodocumentoorigem", ocorrenciaFilaEmail.tipoDocumentoOrigem);
                                break;
                            }
                        case "grupodocumentoorigem":
                            {
                                parametros.Add("@pgrupodocumentoorigem", ocorrenciaFilaEmail.grupoDocumentoOrigem);
                                break;
                            }
                        case "empresadocumentoorigem":
                            {
                                parametros.Add("@pempresadocumentoorigem", ocorrenciaFilaEmail.empresaDocumentoOrigem);
                                break;
                            }
                        case "filialdocumentoorigem":
                            {
                                parametros.Add("@pfilialdocumentoorigem", ocorrenciaFilaEmail.filialDocumentoOrigem);
                                break;
                            }
                        case "unidadedocumentoorigem":
                            {
                                parametros.Add("@punidadedocumentoorigem", ocorrenciaFilaEmail.unidadeDocumentoOrigem);
                                break;
                            }
                        case "cnpjcpfcodigoemissordocumentoorigem":
                            {
                                // A null issuer code is sent as an empty string.
                                parametros.Add("@pcnpjcpfcodigoemissordocumentoorigem", ocorrenciaFilaEmail.cnpjCpfCodigoEmissorDocumentoOrigem == null ? "" : ocorrenciaFilaEmail.cnpjCpfCodigoEmissorDocumentoOrigem);
                                break;
                            }
                        case "dtemissaodocumentoorigem":
                            {
                                // A missing emission date is sent as the current date and time, so
                                // the query never receives a null date.
                                parametros.Add("@pdtemissaodocumentoorigem", !ocorrenciaFilaEmail.dtEmissaoDocumentoOrigem.HasValue ? DateTime.Now : ocorrenciaFilaEmail.dtEmissaoDocumentoOrigem);
                                break;
                            }
                        case "diferenciadornumerodocumentoorigem":
                            {
                                // For example, a row with no diferenciadorNumeroDocumentoOrigem
                                // gives the entry "@pdiferenciadornumerodocumentoorigem" = 0.
                                parametros.Add("@pdiferenciadornumerodocumentoorigem", !ocorrenciaFilaEmail.diferenciadorNumeroDocumentoOrigem.HasValue ? 0 : ocorrenciaFilaEmail.diferenciadorNumeroDocumentoOrigem);
                                break;
                            }
                        case "seriedocumentoorigem":
                            {
                                parametros.Add("@pseriedocumentoorigem", !ocorrenciaFilaEmail.serieDocumentoOrigem.HasValue ? 0 : ocorrenciaFilaEmail.serieDocumentoOrigem);
                                break;
                            }
                        case "numerosequenciadocumentoorigem":
                            {
                                parametros.Add("@pnumerosequenciadocumentoorigem", ocorrenciaFilaEmail.numeroSequenciaDocumentoOrigem);
                                break;
                            }
                        case "filialdigitadodocumentoorigem":
                            {
                                parametros.Add("@pfilialdigitadodocumentoorigem", !ocorrenciaFilaEmail.filialDigitadoDocumentoOrigem.HasValue ? 0 : ocorrenciaFilaEmail.filialDigitadoDocumentoOrigem);
                                break;
                            }
                        case "unidadedigitadodocumentoorigem":
                            {
                                parametros.Add("@punidadedigitadodocumentoorigem", !ocorrenciaFilaEmail.unidadeDigitadoDocumentoOrigem.HasValue ? 0 : ocorrenciaFilaEmail.unidadeDigitadoDocumentoOrigem);
                                break;
                            }
                        case "sequenciadocumentoorigem":
                            {
                                parametros.Add("@psequenciadocumentoorigem", !ocorrenciaFilaEmail.sequenciaDocumentoOrigem.HasValue ? 0 : ocorrenciaFilaEmail.sequenciaDocumentoOrigem);
                                break;
                            }
                        case "grupomanifesto":
                            {
                                parametros.Add("@pgrupomanifesto", !ocorrenciaFilaEmail.grupoManifesto.HasValue ? 0 : ocorrenciaFilaEmail.grupoManifesto);
                                break;
                            }
                        case "empresamanifesto":
                            {
                                parametros.Add("@pempresamanifesto", !ocorrenciaFilaEmail.empresaManifesto.HasValue ? 0 : ocorrenciaFilaEmail.empresaManifesto);
                                break;
                            }
                        case "filialmanifesto":
                            {
                                parametros.Add("@pfilialmanifesto", !ocorrenciaFilaEmail.filialManifesto.HasValue ? 0 : ocorrenciaFilaEmail.filialManifesto);
                                break;
                            }
                        case "unidademanifesto":
                            {
                                parametros.Add("@punidademanifesto", !ocorrenciaFilaEmail.unidadeManifesto.HasValue ? 0 : ocorrenciaFilaEmail.unidadeManifesto);
                                break;
                            }
                        case "diferenciadornumeromanifesto":
                            {
                                parametros.Add("@pdiferenciadornumeromanifesto", !ocorrenciaFilaEmail.diferenciadorNumeroManifesto.HasValue ? 0 : ocorrenciaFilaEmail.diferenciadorNumeroManifesto);
                                break;
                            }
                        case "seriemanifesto":
                            {
                                parametros.Add("@pseriemanifesto", !ocorrenciaFilaEmail.serieManifesto.HasValue ? 0 : ocorrenciaFilaEmail.serieManifesto);
                                break;
                            }
                        case "numerosequenciamanifesto":
                            {
                                parametros.Add("@pnumerosequenciamanifesto", !ocorrenciaFilaEmail.numeroSequenciaManifesto.HasValue ? 0 : ocorrenciaFilaEmail.numeroSequenciaManifesto);
                                break;
                            }
                        case "ocorrencia":
                            {
                                parametros.Add("@pocorrencia", ocorrenciaFilaEmail.ocorrencia);
                                break;
                            }
                        case "numeronotafiscaldocumentoorigem":
                            {
                                parametros.Add("@pnumeronotafiscaldocumentoorigem", ocorrenciaFilaEmail.numeroNotaFiscalDocumentoOrigem);
                                break;
                            }
                    }
                }
            }

            return parametros;
        }

        public string replaceQuery(string textoAlteracao)
        {
            var newquery = textoAlteracao.GetSubStrings("{? PARAM ", "}");

            var novoparam = string.Empty;

            // string.Replace swaps every occurrence at once, so when a name appears twice in the
            // list, the second pass finds nothing left to replace.
            foreach (var parametro in newquery)
            {
                novoparam = "@p" + parametro;

                switch (parametro)
                {
                    case "tipodocumentoorigem":
                        {
                            // For example, "tipo = {? PARAM tipodocumentoorigem}" becomes "tipo =
                            // @ptipodocumentoorigem".
                            textoAlteracao = textoAlteracao.Replace("{? PARAM tipodocumentoorigem}", novoparam);
                            break;
                        }
                    case "grupodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM grupodocumentoorigem}", novoparam);
                            break;
                        }
                    case "empresadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM empresadocumentoorigem}", novoparam);
                            break;
                        }
                    case "filialdocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialdocumentoorigem}", novoparam);
                            break;
                        }
                    case "unidadedocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidadedocumentoorigem}", novoparam);
                            break;
                        }
                    case "cnpjcpfcodigoemissordocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM cnpjcpfcodigoemissordocumentoorigem}", novoparam);
                            break;
                        }
                    case "dtemissaodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM dtemissaodocumentoorigem}", novoparam);
                            break;
                        }
                    case "diferenciadornumerodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM diferenciadornumerodocumentoorigem}", novoparam);
                            break;
                        }
                    case "seriedocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM seriedocumentoorigem}", novoparam);
                            break;
                        }
                    case "numerosequenciadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numerosequenciadocumentoorigem}", novoparam);
                            break;
                        }
                    case "filialdigitadodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialdigitadodocumentoorigem}", novoparam);
                            break;
                        }
                    case "unidadedigitadodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidadedigitadodocumentoorigem}", novoparam);
                            break;
                        }
                    case "sequenciadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM sequenciadocumentoorigem}", novoparam);
                            break;
                        }
                    case "grupomanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM grupomanifesto}", novoparam);
                            break;
                        }
                    case "empresamanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM empresamanifesto}", novoparam);
                            break;
                        }
                    case "filialmanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialmanifesto}", novoparam);
                            break;
                        }
                    case "unidademanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidademanifesto}", novoparam);
                            break;
                        }
                    case "diferenciadornumeromanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM diferenciadornumeromanifesto}", novoparam);
                            break;
                        }
                    case "seriemanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM seriemanifesto}", novoparam);
                            break;
                        }
                    case "numerosequenciamanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numerosequenciamanifesto}", novoparam);
                            break;
                        }
                    case "ocorrencia":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM ocorrencia}", novoparam);
                            break;
                        }
                    case "numeronotafiscaldocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numeronotafiscaldocumentoorigem}", novoparam);
                            break;
                        }
                }
            }

            return textoAlteracao;
        }

        /// <summary>
        /// Fills a subject or body template in two passes. First, the "{? PARAM name}" markers are
        /// replaced with the row's field values as text. Then each "{? QUERY column}" marker is
        /// replaced with that column's value from the given result row.
        /// </summary>
        public string trocarParametrosEmail(string textoAlteracao,OcorrenciaFilaEmail ocorrenciaFilaEmail, IDictionary<string, object> linha)
        {

            // Unknown PARAM names stay in the text. A nullable field with no value becomes an
            // empty string, because that is what Nullable ToString returns.
            foreach (var parametro in textoAlteracao.GetSubStrings("{? PARAM ", "}"))
            {
                // Unlike montaParametroQuery, no defaults are applied here: a missing number
                // prints as empty rather than 0, and a missing date prints as empty rather than
                // the current time.
                switch (parametro)
                {
                    case "tipodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM tipodocumentoorigem}", ocorrenciaFilaEmail.tipoDocumentoOrigem.ToString());
                            break;
                        }
                    case "grupodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM grupodocumentoorigem}", ocorrenciaFilaEmail.grupoDocumentoOrigem.ToString());
                            break;
                        }
                    case "empresadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM empresadocumentoorigem}", ocorrenciaFilaEmail.empresaDocumentoOrigem.ToString());
                            break;
                        }
                    case "filialdocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialdocumentoorigem}", ocorrenciaFilaEmail.filialDocumentoOrigem.ToString());
                            break;
                        }
                    case "unidadedocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidadedocumentoorigem}", ocorrenciaFilaEmail.unidadeDocumentoOrigem.ToString());
                            break;
                        }
                    case "cnpjcpfcodigoemissordocumentoorigem":
                        {
                            // A null issuer code is written as an empty string.
                            textoAlteracao = textoAlteracao.Replace("{? PARAM cnpjcpfcodigoemissordocumentoorigem}", ocorrenciaFilaEmail.cnpjCpfCodigoEmissorDocumentoOrigem == null ? "" : ocorrenciaFilaEmail.cnpjCpfCodigoEmissorDocumentoOrigem);
                            break;
                        }
                    case "dtemissaodocumentoorigem":
                        {
                            // The date is written with the current culture's default date and time
                            // format.
                            textoAlteracao = textoAlteracao.Replace("{? PARAM dtemissaodocumentoorigem}", ocorrenciaFilaEmail.dtEmissaoDocumentoOrigem.ToString());
                            break;
                        }
                    case "diferenciadornumerodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM diferenciadornumerodocumentoorigem}", ocorrenciaFilaEmail.diferenciadorNumeroDocumentoOrigem.ToString());
                            break;
                        }
                    case "seriedocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM seriedocumentoorigem}", ocorrenciaFilaEmail.serieDocumentoOrigem.ToString());
                            break;
                        }
                    case "numerosequenciadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numerosequenciadocumentoorigem}", ocorrenciaFilaEmail.numeroSequenciaDocumentoOrigem.ToString());
                            break;
                        }
                    case "filialdigitadodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialdigitadodocumentoorigem}", ocorrenciaFilaEmail.filialDigitadoDocumentoOrigem.ToString());
                            break;
                        }
                    case "unidadedigitadodocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidadedigitadodocumentoorigem}", ocorrenciaFilaEmail.unidadeDigitadoDocumentoOrigem.ToString());
                            break;
                        }
                    case "sequenciadocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM sequenciadocumentoorigem}", ocorrenciaFilaEmail.sequenciaDocumentoOrigem.ToString());
                            break;
                        }
                    case "grupomanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM grupomanifesto}", ocorrenciaFilaEmail.grupoManifesto.ToString());
                            break;
                        }
                    case "empresamanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM empresamanifesto}", ocorrenciaFilaEmail.empresaManifesto.ToString());
                            break;
                        }
                    case "filialmanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM filialmanifesto}", ocorrenciaFilaEmail.filialManifesto.ToString());
                            break;
                        }
                    case "unidademanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM unidademanifesto}", ocorrenciaFilaEmail.unidadeManifesto.ToString());
                            break;
                        }
                    case "diferenciadornumeromanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM diferenciadornumeromanifesto}", ocorrenciaFilaEmail.diferenciadorNumeroManifesto.ToString());
                            break;
                        }
                    case "seriemanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM seriemanifesto}", ocorrenciaFilaEmail.serieManifesto.ToString());
                            break;
                        }
                    case "numerosequenciamanifesto":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numerosequenciamanifesto}", ocorrenciaFilaEmail.numeroSequenciaManifesto.ToString());
                            break;
                        }
                    case "ocorrencia":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM ocorrencia}", ocorrenciaFilaEmail.ocorrencia.ToString());
                            break;
                        }
                    case "numeronotafiscaldocumentoorigem":
                        {
                            textoAlteracao = textoAlteracao.Replace("{? PARAM numeronotafiscaldocumentoorigem}", ocorrenciaFilaEmail.numeroNotaFiscalDocumentoOrigem.ToString());
                            break;
                        }
                }
            }


            // Each column of the result row is tried against the text, so a template can use any
            // column the configured query returns.
            foreach (var item in linha)
            {
                // Column names are matched exactly as the query returns them, including case. A
                // null column value comes as DBNull, which is written as an empty string.
                textoAlteracao = textoAlteracao.Replace("{? QUERY " + item.Key + "}", item.Value.ToString() );
            }
            
            // Returns the template with the known placeholders filled. The PARAM pass runs before
            // the QUERY pass.
            return textoAlteracao;

        }

        /// <summary>
        /// Stores the filled message as an e-mail export record, adds attachments when the row asks
        /// for them, and returns the new record's id. Any error is logged and rethrown, carrying
        /// the original message and inner exception.
        /// </summary>
        public long gravaArquivoExportacao(OcorrenciaFilaEmail ocorrenciaFilaEmail)
        {

            try
            {
                var r = new DAL.Repositorio.Arquivo.ExportacaoArquivo();
                var exportacao = new Model.Arquivo.ExportacaoArquivo();

                // Fixed codes are written to the export record as they stand.
                exportacao.usuarioInclusao = 2;
                exportacao.tipoDocumento = ocorrenciaFilaEmail.tipoDocumentoOrigem;
                exportacao.grupo = ocorrenciaFilaEmail.grupo;
                exportacao.empresa = ocorrenciaFilaEmail.empresa;
                exportacao.filial = ocorrenciaFilaEmail.filialDocumentoOrigem;
                exportacao.unidade = ocorrenciaFilaEmail.unidadeDocumentoOrigem;
                exportacao.diferenciadorNumero = ocorrenciaFilaEmail.diferenciadorNumeroDocumentoOrigem;
                exportacao.serie = ocorrenciaFilaEmail.serieDocumentoOrigem;
                exportacao.dtEmissao = ocorrenciaFilaEmail.dtEmissaoDocumentoOrigem;
                exportacao.numeroSequencia = ocorrenciaFilaEmail.numeroSequenciaDocumentoOrigem;
                exportacao.bloqueado = 2;
                exportacao.envioArquivoOk = 2;
                // The description comes from the DESCRICAOEXPORTACAOARQUIVO parameter. When that
                // is null or empty, "OCORRENCIA" is used.
                exportacao.descricao = Logger.Logger.buscaParametro("DESCRICAOEXPORTACAOARQUIVO");
                if (string.IsNullOrEmpty(exportacao.descricao)) {
                    exportacao.descricao = "OCORRENCIA";
                }

                // Only the body is scanned for links to encrypt. The subject is stored as filled.
                string conteudoEmail = ocorrenciaFilaEmail.emailConteudo;
                string assuntoEmail = ocorrenciaFilaEmail.emailAssunto;

                // Only links holding both configured fragments are encrypted. With URLIXLANOR empty,
                // nothing is sent and the body keeps its original links.
                foreach (var url in getLink(conteudoEmail))
                {
                    if (Logger.Logger.buscaParametro("URLIXLANOR") != "" && url.like("%" + Logger.Logger.buscaParametro("URLIXLANOR") + "%") && url.like("%" + Logger.Logger.buscaParametro("URLIXLANORANONIMO") + "%"))
                    {
                        // Calls the EncryptUrl operation under the REST path built on the
                        // URLIXLANOR base, with a POST and a JSON content type.
                        RestCliente client = new RestCliente(Logger.Logger.buscaParametro("URLIXLANOR") +"/web/services/cryptoprovider.svc/rest/",MetodoEnvio.POST, "application/json", "EncryptUrl");
                        client.postDados = "{url:"+url+"} ";
                        
                        // Each qualifying link costs one request, and a link that appears twice in
                        // the body is sent twice.
                        RestRetorno retorno = client.MakeRequest();

                        if (retorno.situacao == SituacaoRetorno.Sucesso) {
                            JObject result = JObject.Parse(retorno.retorno);
                            // The link is escaped, so it is matched as literal text. A failed or
                            // unsuccessful call leaves the body as it was.
                            conteudoEmail = Regex.Replace(conteudoEmail, Regex.Escape(url), (string)result["absoluteUrl"], RegexOptions.IgnoreCase);
                        }
                        
                    }

                }

                // Fills the export record with the e-mail parts: recipient, reply address,
                // subject, the body with links possibly rewritten, and the hidden and visible copy
                // lists.
                exportacao.ExportacaoArquivoEmail(ocorrenciaFilaEmail.emailDestinatario, ocorrenciaFilaEmail.emailRetorno, assuntoEmail, conteudoEmail, 2, ocorrenciaFilaEmail.emailCopiaoculta, ocorrenciaFilaEmail.emailCopia, 2);
                // The record returned by inserir supplies the id used to link attachments and to
                // return to the caller. This call does not receive the attachment transaction
                // opened below.
                exportacao = r.inserir(exportacao);

                // Attachments are added only when enviarcomprovante is 1. Any other value leaves
                // the export without files.
                if (ocorrenciaFilaEmail.enviarcomprovante == 1)
                {
                    using (ITransacao trx = new Transacao())
                    {
                        // The transaction covers the binary lookups, the zip binary insert and the
                        // attachment link inserts made through the trx-bound repositories.
                        trx.begin();

                        try
                        {
                            DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinario = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
                            DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario exportacaoArquivoArquivoBinario = new DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario(trx);

                            List<ArquivoParaCompactar> arquivosCompactar = new List<ArquivoParaCompactar>();
                            List<ArquivoBinario> arquivos = new List<ArquivoBinario>();

                            var ocorrenciaFilaEmailArquivoBinario = new OcorrenciaFilaEmailArquivoBinario();

                            // Walks the files linked to this queue row. An id whose binary is not
                            // found is skipped without error.
                            foreach (var relFilaAquivo in ocorrenciaFilaEmailArquivoBinario.buscaTodosPorId(ocorrenciaFilaEmail.id))
                            {
                                Model.Arquivo.ArquivoBinario arq = null;
                                arq = arquivoBinario.buscaPorId(relFilaAquivo.idArquivoBinario);

                                if (arq != null)
                                {
                                    // When compactararquivo is 1, the files are only collected for
                                    // one zip under the name "nomeArquivo.extensao". Otherwise
                                    // each stored binary is attached as it is.
                                    if (ocorrenciaFilaEmail.compactararquivo == 1)
                                    {
                                        arquivosCompactar.Add(new ArquivoParaCompactar(arq.nomeArquivo + "." + arq.extensao, arq.conteudoArquivo));
                                    }
                                    else
                                    {
                                        arquivos.Add(arq);
                                    }
                                }
                            }

                            if (ocorrenciaFilaEmail.compactararquivo == 1)
                            {
                                // For example, numeroSequenciaDocumentoOrigem 123 and row id 45
                                // give "Comprovante_123_45", stored as a binary named
                                // "Comprovante_123_45" with the extension "zip".
                                var nomeArquivoZip = string.Format("{0}_{1}_{2}", "Comprovante", ocorrenciaFilaEmail.numeroSequenciaDocumentoOrigem, ocorrenciaFilaEmail.id);


                                byte[] zip = ArquivoCompactado.CompressZip(arquivosCompactar);
                                // The zip is stored as a new binary within this transaction,
                                // tagged with the source document's identifiers.
                                var arquivobin = this.InserirArquivoBinario(trx, zip, null, nomeArquivoZip + ".zip", ocorrenciaFilaEmail.grupo, ocorrenciaFilaEmail.empresa, ocorrenciaFilaEmail.filialDocumentoOrigem, ocorrenciaFilaEmail.unidadeDocumentoOrigem, ocorrenciaFilaEmail.serieDocumentoOrigem, ocorrenciaFilaEmail.diferenciadorNumeroDocumentoOrigem, ocorrenciaFilaEmail.cnpjCpfCodigoEmissorDocumentoOrigem, ocorrenciaFilaEmail.dtEmissaoDocumentoOrigem, ocorrenciaFilaEmail.numeroSequenciaDocumentoOrigem, ocorrenciaFilaEmail.tipoDocumentoOrigem);



                                arquivos.Add(arquivobin);

                            }

                            // Each binary, original or zip, is linked to the export record, with
                            // the attachment name rebuilt as name plus "." plus extension.
                            foreach (var fi in arquivos)
                            {
                                Model.Arquivo.ExportacaoArquivoArquivoBinario arqn = new Model.Arquivo.ExportacaoArquivoArquivoBinario();
                                arqn.idArquivoBinario = fi.id;
                                arqn.idExportacaoArquivo = exportacao.id;
                                arqn.nomeArquivo = fi.nomeArquivo + "." + fi.extensao;
                                arqn = exportacaoArquivoArquivoBinario.inserir(arqn);
                            }

                            trx.commit();
                        }
                        catch (Exception ex)
                        {
                            // Undoes the work done through this transaction, then logs and
                            // rethrows. The outer catch logs the error a second time before
                            // rethrowing it.
                            trx.rollback();
                            Logger.Logger.error(this.ToString(), ex);
                            throw new Exception(ex.Message, ex.InnerException);
                        }

                    }
                }

                return exportacao.id;
            }
            catch (Exception ex)
            {
                Logger.Logger.error(this.ToString(), ex);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Stores given content as a new binary record and returns the inserted record. The content
        /// goes through a temporary file, and the bytes read back from that file become the stored
        /// content and size.
        /// </summary>
        private Model.Arquivo.ArquivoBinario InserirArquivoBinario(ITransacao trx, byte[] arquivo, string arquivoString, string nomeArquivo,
                                    int? grupo, int? empresa, int? filial, int? unidade, int? serie, int? diferenciadorNumero,
                                    string cnpjCpfCodigoEmissor, DateTime? dtEmissao, int? numeroSequencia, int? tipodocumento)
        {

            var r = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
            ArquivoBinario arquivoBin = null;

            // A GUID is inserted before the extension so that concurrent tasks never collide on
            // disk. For example, "Comprovante_123_45.zip" becomes "Comprovante_123_45" plus a GUID
            // plus ".zip". The GUID names only the temporary file, not the stored record.
            var nomederetorno = Path.GetFileNameWithoutExtension(nomeArquivo) + Guid.NewGuid().ToString() + Path.GetExtension(nomeArquivo);

            string arquivoCaminho = Path.Combine(this._DiretorioBase, "arquivosgerados", nomederetorno);


            // The byte array is written only when arquivoString is null or empty. Otherwise the
            // string is written and the byte array is ignored.
            if (String.IsNullOrEmpty(arquivoString))
            {
                Util.Arquivo.gravarArquivo(arquivoCaminho, arquivo);
            }
            else
            {
                Util.Arquivo.gravarArquivo(arquivoCaminho, arquivoString);
            }



            var arquivoTteste = Util.Arquivo.FileToByteArray(arquivoCaminho);

            arquivoBin = new ArquivoBinario();

            // The id is taken from the repository sequence before insert, so the caller can link
            // to it.
            arquivoBin.id = r.sequence();
            arquivoBin.dtinc = DateTime.Now;
            arquivoBin.grupo = grupo;
            arquivoBin.empresa = empresa;
            arquivoBin.filial = filial;
            arquivoBin.unidade = unidade;
            arquivoBin.serie = serie;
            arquivoBin.cnpjCpfCodigoEmissor = cnpjCpfCodigoEmissor;
            arquivoBin.dtEmissao = dtEmissao;
            arquivoBin.diferenciadorNumero = diferenciadorNumero;
            arquivoBin.numeroSequencia = numeroSequencia;
            arquivoBin.nomeArquivo = Path.GetFileNameWithoutExtension(nomeArquivo);
            // Stores the extension without its dot: ".zip" becomes "zip". The name and extension
            // are later joined with "." again when attachments are linked.
            arquivoBin.extensao = Path.GetExtension(nomeArquivo).Replace(".", string.Empty);
            arquivoBin.conteudoArquivo = arquivoTteste;
            arquivoBin.tamanho = arquivoTteste.Length;
            arquivoBin.tipoArquivo_id = 7;
            arquivoBin.tipoDocumento = tipodocumento;
            arquivoBin.idconfiguracaoarmazenamento = 1;

            arquivoBin = r.inserir(arquivoBin);


            // The temporary file is removed once the record has been inserted.
            Util.Arquivo.excluirArquivo(arquivoCaminho);


            return arquivoBin;
        }




        /// <summary>
        /// Runs a single fetched batch one item at a time on the calling thread, with the same
        /// per-item state changes as the background tasks. It has no thread limit, no re-entry
        /// guard and no repeat fetch loop.
        /// </summary>
        public void TestProcessaFilaExportacao() {
            try {
                var r = new DAL.Repositorio.OcorrenciaFilaEmail();

                List<OcorrenciaFilaEmail> lista = r.buscaFilaPendente(primeiraExecucao);
                
                foreach (var item in lista.OrderBy(x => x.dtinc)) {
                    // Shares the instance's first-run flag with ProcessaFilaExportacao, so running
                    // this first changes what the next real pass requests.
                    primeiraExecucao = false;

                    try {
                        var r2 = new DAL.Repositorio.OcorrenciaFilaEmail();
                        var emailitem = r2.@get(item.id);

                        try {
                            emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.PROCESSANDO;
                            r2.update(emailitem);

                            emailitem.idExportacaoArquivo = gerarMensagem(emailitem);
                            emailitem.logEnvio = null;
                            emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.SUCESSO;

                        } catch (Exception err) {
                            emailitem.situacaoEmail = SituacaoEmailOcorrenciaFilaEmail.EXCECAO;
                            // Uses the same "999" log format, with quotes swapped, as the
                            // background path.
                            emailitem.logEnvio = "{ \"999\" : \"" + err.Message.Replace("\"", "'") + "\"}";
                            Logger.Logger.error(this.ToString(), err);
                        }

                        // Saves the row's final state even after a failure in gerarMensagem. Only
                        // an error from get or update itself reaches the catch below.
                        r2.update(emailitem);
                    } catch (Exception ex) {
                        Logger.Logger.error(this.ToString(), ex);
                    }
                }
                r.buscaFilaPendente(primeiraExecucao);

            } catch (Exception ex) {
                Logger.Logger.error(this.ToString(), ex);
            }
        }
    }
}
