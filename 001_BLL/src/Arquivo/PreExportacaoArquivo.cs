/*
 * Works through a queue of pending export items. For each item it produces the component files: a
 * PDF or text file rendered from a stored report, or XML read from stored documents or from an
 * NFS-e web service. It saves each file as a binary record, then builds one export record that
 * carries those files for delivery by email, directory, FTP or SFTP.
 * ProcessaFilaPreExportacaoArquivo starts one background task per item, up to a configured limit,
 * and each task runs gerarComposicao, then the repository's verificaFila check, then
 * GravaArquivoExportacao. A task counter and the _stoped flag, both held on the instance, make a
 * new call return at once while tasks from an earlier call are still counted. Component generation
 * and export assembly each run in their own transaction, and every file is first written to a
 * temporary path under the application base directory, read back, stored and deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DrateVio.Helpers;
using DAL;
using Logger;
using Model.Arquivo;
using Model.Enums;
using Model.FuncaoSchema.Saida;
using Model.RPT;
using Newtonsoft.Json;
using Util;

namespace BLL.Arquivo
{
    /// <summary>
    /// Keeps the task count, the stop flag and the first-run flag between calls, so the gating in
    /// ProcessaFilaPreExportacaoArquivo only works when the same instance is called repeatedly. The
    /// lock object is static, so every instance shares it.
    /// </summary>
    public class PreExportacaoArquivo
    {
        /// <summary>
        /// Guards the increments, decrements and reset of runningTasks made by the polling thread
        /// and by the background tasks. Because it is static, it is one lock for all instances of
        /// the class.
        /// </summary>
        private static object runningTasksLock = new object();
        /// <summary>
        /// Number of background tasks that have been dispatched and not yet released. AddTask
        /// raises it before each task is queued, and RemoveTask lowers it when a task finishes
        /// generating or fails. ProcessaFilaPreExportacaoArquivo compares it with the NUMEROTHREAD
        /// limit.
        /// </summary>
        private int runningTasks;
        /// <summary>
        /// Root for the temporary folders used here: "arquivosgerados" holds each file before it is
        /// stored as a binary record, and "ARQUIVOSZIPADO" holds the merged PDF before it is read
        /// back.
        /// </summary>
        private string _DiretorioBase = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// True while no task is counted and false from the first AddTask until the count falls
        /// back to zero. It starts true so that the first call to ProcessaFilaPreExportacaoArquivo
        /// reads the queue. While it is false, that method returns without doing anything.
        /// </summary>
        private bool _stoped { get; set; } = true;
        /// <summary>
        /// Passed to the repository's buscaFilaPendente query. It is true only until the first
        /// queue item of this instance has been handled, and then it stays false for the life of
        /// the instance, in both the threaded and the test entry points.
        /// </summary>
        private bool primeiraExecucao = true;

        /// <summary>
        /// Reserves a slot for a task about to be queued. The count is raised under the shared
        /// lock, and then _stoped is cleared so that later polling calls return early until every
        /// reserved slot has been released again.
        /// </summary>
        private void AddTask()
        {
            lock (runningTasksLock)
            {
                runningTasks++;
            }

            if (runningTasks > 0)
            {
                _stoped = false;
            }
        }

        /// <summary>
        /// Forces the count to zero and reopens the entry point. It is called only when reading or
        /// walking the queue throws, so that the failed call leaves the next polling call free to
        /// run. Tasks already started keep running and still call RemoveTask when they end.
        /// </summary>
        private void RemoveAllTask()
        {
            lock (runningTasksLock)
            {
                runningTasks = 0;
            }

            if (runningTasks <= 0)
            {
                _stoped = true;
            }
        }

        /// <summary>
        /// Releases one slot. When the count reaches zero or below, _stoped is set and the next
        /// polling call may read the queue again. Example with NUMEROTHREAD 5 and three pending
        /// items: dispatch raises the count to 1, 2 and 3, and the third task to finish brings it
        /// to 0 and reopens the entry point.
        /// </summary>
        private void RemoveTask()
        {
            lock (runningTasksLock)
            {
                runningTasks--;
            }

            if (runningTasks <= 0)
            {
                _stoped = true;
            }
        }

        /// <summary>
        /// Entry point for periodic polling. It reads the pending items oldest first by dtinc and
        /// dispatches each one to a background task until the running count reaches the limit. It
        /// returns as soon as the tasks are queued and does not wait for them, so results are only
        /// visible through the item states saved by each task.
        /// </summary>
        public void ProcessaFilaPreExportacaoArquivo()
        {
            // A batch is still in progress: tasks from an earlier call have not all released their
            // slots, so this call does nothing.
            if (!_stoped) return;

            try
            {
                // Concurrency limit from the NUMEROTHREAD parameter; an empty value gives 5. The
                // parameter is read twice, and a non-numeric value makes int.Parse throw, which
                // lands in the outer catch: the counters are reset, the error is logged and
                // nothing is dispatched.
                var numeroThread = Logger.Logger.buscaParametro("NUMEROTHREAD") == "" ? 5 : int.Parse(Logger.Logger.buscaParametro("NUMEROTHREAD"));
                // The pending list is queried once per call. Items left after the loop breaks on
                // the limit stay pending and are picked up by a later call once the entry point
                // reopens.
                foreach (var preExportacaoArquivo in new DAL.Repositorio.Arquivo.PreExportacaoArquivo().buscaFilaPendente(primeiraExecucao).OrderBy(x => x.dtinc))
                {
                    // Stops dispatching once the limit is reached. Since the gate at the top then
                    // blocks further calls until the count is back to zero, each batch handles at
                    // most NUMEROTHREAD items; for example, with a limit of 3 and ten pending
                    // items, three are dispatched and seven wait.
                    if (runningTasks >= numeroThread) break;
                    try
                    {
                        // The slot is reserved on the polling thread before StartNew, so the limit
                        // check on the next loop iteration already counts this task even if it has
                        // not started running yet.
                        AddTask();
                        // The lambda captures the foreach variable. Since C# 5 each iteration gets
                        // its own variable, so every task works on its own item even though the
                        // loop moves on right away.
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            // Each task builds its own repository instance instead of sharing the
                            // one used to read the queue.
                            DAL.Repositorio.Arquivo.PreExportacaoArquivo preExportacaoArquivoRepositorio = new DAL.Repositorio.Arquivo.PreExportacaoArquivo();
                            // Records whether this task has already released its slot, so that the
                            // catch below does not decrement the shared count a second time.
                            bool tarefaLiberada = false;
                            try
                            {
                                // Holds the state the item had when it was read from the queue.
                                var situacao = preExportacaoArquivo.situacao;
                                // The item is saved as Gerando before any generation starts, so
                                // its in-progress state is stored while the components are built.
                                preExportacaoArquivo.situacao = SituacaoPreDocumento.Gerando;
                                preExportacaoArquivoRepositorio.update(preExportacaoArquivo);

                                // Builds and stores every pending component of this item in its
                                // own transaction. A failure of one component is written onto that
                                // component instead of being thrown; only a failure of the
                                // component update or of the commit reaches the catch of this
                                // task.
                                gerarComposicao(preExportacaoArquivo);

                                // The slot is released as soon as generation ends, before the
                                // export record is written. If this brings the count to zero, a
                                // new polling call can read the queue while this task is still
                                // running GravaArquivoExportacao and the updates that follow.
                                RemoveTask();
                                tarefaLiberada = true;
                                // Components are generated first and then checked. When
                                // verificaFila reports nothing outstanding for this item, the
                                // export record is written and its id is stored on the item; if
                                // it cannot be written, the item is marked ProblemaGeracao. When
                                // it reports something, the whole item is marked ProblemaGeracao,
                                // so one failed component blocks the export of every file in the
                                // item.
                                if (!preExportacaoArquivoRepositorio.verificaFila(preExportacaoArquivo.id))
                                {
                                    // Returns null when writing the export failed and its
                                    // transaction was rolled back; that null decides the item's
                                    // final state on the next line.
                                    var exportacaoArquivo = GravaArquivoExportacao(preExportacaoArquivo);
                                    preExportacaoArquivo.situacao = exportacaoArquivo == null ? SituacaoPreDocumento.ProblemaGeracao : SituacaoPreDocumento.Gerado;
                                    preExportacaoArquivo.idExportacaoArquivo = exportacaoArquivo?.id;
                                    preExportacaoArquivo.dtAlt = DateTime.Now;
                                    preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                                }
                                else if (preExportacaoArquivoRepositorio.verificaFila(preExportacaoArquivo.id))
                                {
                                    preExportacaoArquivo.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                    preExportacaoArquivo.dtAlt = DateTime.Now;
                                    preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                                }
                                else
                                {
                                    preExportacaoArquivo.situacao = situacao;
                                    preExportacaoArquivo.dtAlt = DateTime.Now;
                                    preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                                }
                            }
                            catch (Exception e)
                            {
                                // Any failure leaves the item as ProblemaGeracao and frees its
                                // slot, unless it was already freed above.
                                preExportacaoArquivo.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                                if (!tarefaLiberada) RemoveTask();
                                Logger.Logger.error(ToString(), e);
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        // Reached when queuing the task throws after AddTask has already counted
                        // it, so the reserved slot is handed back here instead of by the task.
                        RemoveTask();
                        Logger.Logger.error(ToString(), e);
                    }

                    // Cleared after the first item of the loop has been dispatched, whether or not
                    // queuing its task succeeded.
                    primeiraExecucao = false;
                }
            }
            catch (Exception e)
            {
                // Any failure while reading or walking the queue, including a bad NUMEROTHREAD
                // value, reopens the entry point and zeroes the counter so the next polling call
                // starts from a clean state.
                _stoped = true;
                RemoveAllTask();
                Logger.Logger.error(ToString(), e);
            }
        }

        /// <summary>
        /// Generates the files of every pending component of one item inside a single transaction.
        /// Components are taken in id order, and for each one tipoDocumentoGerar selects the PDF
        /// branch, the XML branch, both of them (PDF_XML), or the text branch. Each component gets
        /// a situacao and an observacao and is updated through the same transaction, and one commit
        /// at the end makes all new binaries and component updates visible together. An exception
        /// inside a component is caught and recorded on that component so the loop goes on; an
        /// exception from the update or from the commit leaves the method and reaches the caller.
        /// </summary>
        private void gerarComposicao(Model.Arquivo.PreExportacaoArquivo preExportacaoArquivo)
        {
            using (ITransacao trx = new Transacao())
            {
                trx.begin();
                DAL.Repositorio.Arquivo.PreExportacaoArquivoComposicao preExportacaoArquivoComposicaoDAL = new DAL.Repositorio.Arquivo.PreExportacaoArquivoComposicao(trx);

                // Only components the repository reports as pending are loaded; components already
                // finished in an earlier run are not touched again.
                foreach (var preExportacaoArquivoComposicao in preExportacaoArquivoComposicaoDAL.buscaFilaPendente(preExportacaoArquivo.id).OrderBy(x => x.id))
                {
                    try
                    {
                        //Verifica se o arquivo será o gerado no pre documento ou buscado no Documento eletrônico
                        if (preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.PDF || preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.PDF_XML)
                        {
                            //Caso o arquivo já tenha sido gerado, vai apenas agrupar o mesmo
                            Model.Arquivo.ArquivoBinario PDFArquivoBinario = null;
                            // When the component already points at a stored PDF, that record is
                            // loaded and reused, so a rerun does not render the report again. If
                            // the id is set but no record comes back, the PDF is generated anew.
                            if (preExportacaoArquivoComposicao.idArquivoBinarioPdf != null)
                            {
                                DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinarioDAL = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
                                PDFArquivoBinario = arquivoBinarioDAL.get(preExportacaoArquivoComposicao.idArquivoBinarioPdf);
                            }

                            if (PDFArquivoBinario == null)
                            {
                                string nomeArquivoGerado = null;

                                // GerarPDF returns null when the report is not found. Reading the
                                // state of a null result throws, and the catch at the end of this
                                // loop body then records the component as ProblemaGeracao with
                                // that exception's message.
                                var retornoImprimir = GerarPDF(preExportacaoArquivoComposicao);

                                if (retornoImprimir.situacaoProcessamentoDocumentos == SituacaoProcessamento.ObtidoSucesso)
                                {
                                    // Only the first document of the print result is used; the
                                    // request built by GerarPDF holds a single report, and the
                                    // NFS-e route returns a single document.
                                    RetornoImpressaoDocumento retornoImpressao = retornoImprimir.retornoImpressaoDocumento.FirstOrDefault();

                                    // A name already set on the component takes priority;
                                    // otherwise the name produced by GerarPDF is used, for example
                                    // "NF-e_123-K.pdf" for tipoDocumento 12, numeroSequencia 123
                                    // and chaveAcesso "K".
                                    if (string.IsNullOrEmpty(preExportacaoArquivoComposicao.nomeArquivoPDF))
                                    {
                                        nomeArquivoGerado = retornoImpressao.nomeArquivoGerado;
                                    }
                                    else
                                    {
                                        nomeArquivoGerado = preExportacaoArquivoComposicao.nomeArquivoPDF;
                                    }

                                    // Stores the rendered bytes as a binary record in this same
                                    // transaction, so the record is only committed together with
                                    // the component update. The document keys of the component are
                                    // copied onto the record.
                                    var pdfArquivoBinario = InseriArquivoBinario(trx, retornoImpressao.arquivoGerado, null, nomeArquivoGerado,
                                        preExportacaoArquivoComposicao.grupo,
                                        preExportacaoArquivoComposicao.empresa,
                                        preExportacaoArquivoComposicao.filial,
                                        preExportacaoArquivoComposicao.unidade,
                                        preExportacaoArquivoComposicao.serie,
                                        preExportacaoArquivoComposicao.diferenciadorNumero,
                                        preExportacaoArquivoComposicao.cnpjCpfCodigo,
                                        preExportacaoArquivoComposicao.dtEmissao,
                                        preExportacaoArquivoComposicao.numeroSequencia,
                                        preExportacaoArquivoComposicao.tipoDocumento);
                                    // Keeping the new id on the component lets a later run reuse
                                    // the file through the check above, and lets
                                    // GravaArquivoExportacao find it when it builds the export.
                                    preExportacaoArquivoComposicao.idArquivoBinarioPdf = pdfArquivoBinario.id;
                                    preExportacaoArquivoComposicao.dtGeracaoDocumento = System.DateTime.Now;

                                    // The chosen name is written back onto the component, so a
                                    // later regeneration keeps the same name.
                                    preExportacaoArquivoComposicao.nomeArquivoPDF = nomeArquivoGerado;
                                    preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                                    // Joins the message of the whole request and the message of
                                    // the document with a single space between them.
                                    preExportacaoArquivoComposicao.observacao = $"{retornoImprimir.mensagemResposta} {retornoImpressao.mensagemResposta}";
                                }
                                else
                                {
                                    // On failure the result may hold no document at all, so the
                                    // document message is read with a null-conditional and an
                                    // empty part is left in the observacao.
                                    RetornoImpressaoDocumento retornoImpressao = retornoImprimir.retornoImpressaoDocumento.FirstOrDefault();
                                    preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                    preExportacaoArquivoComposicao.observacao = $"{retornoImprimir.mensagemResposta} {retornoImpressao?.mensagemResposta}";
                                }
                            }
                            else
                            {
                                // Reusing an existing PDF marks the component Gerado and leaves
                                // its observacao and generation date as they were.
                                preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                            }
                        }

                        // Runs after the PDF branch when tipoDocumentoGerar is PDF_XML, and the
                        // situacao and observacao it sets replace the ones the PDF branch wrote.
                        // For example, if the PDF fails and the XML is stored, the component ends
                        // as Gerado with "Arquivo Gerado".
                        if (preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.XML || preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.PDF_XML)
                        {
                            //Caso o arquivo já tenha sido gerado, vai apenas agrupar o mesmo
                            Model.Arquivo.ArquivoBinario XMLArquivoBinario = null;
                            // Same reuse rule as for the PDF: an existing XML binary record is
                            // kept instead of being fetched again.
                            if (preExportacaoArquivoComposicao.idArquivoBinarioXml != null)
                            {
                                DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinarioDAL = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
                                XMLArquivoBinario = arquivoBinarioDAL.get(preExportacaoArquivoComposicao.idArquivoBinarioXml);
                            }

                            if (XMLArquivoBinario == null)
                            {
                                byte[] arquivoXml = null;
                                string nomeArquivoGerado = null;
                                try
                                {
                                    // XML is fetched only for tipoDocumento 6, 12, 59 and 142, and
                                    // for 10 only when emissaoEletronica is 1, because && binds
                                    // tighter than ||. For any other tipoDocumento the component
                                    // is marked Gerado without an XML file.
                                    if (preExportacaoArquivoComposicao.tipoDocumento == 6 || preExportacaoArquivoComposicao.tipoDocumento == 10 && preExportacaoArquivoComposicao.emissaoEletronica == 1 || preExportacaoArquivoComposicao.tipoDocumento == 12 || preExportacaoArquivoComposicao.tipoDocumento == 59 || preExportacaoArquivoComposicao.tipoDocumento == 142)
                                    {

                                        // GerarXML either returns a dictionary with exactly one
                                        // entry, file name to content, or throws with a prepared
                                        // message.
                                        Dictionary<string, byte[]> nomeAndByteXML = GerarXML(preExportacaoArquivoComposicaoDAL, preExportacaoArquivoComposicao);

                                        // With one entry, FirstOrDefault gives that entry; the
                                        // content goes into arquivoXml, and the name is used only
                                        // when the component has no XML name of its own.
                                        arquivoXml = nomeAndByteXML.FirstOrDefault().Value;
                                        if (string.IsNullOrEmpty(preExportacaoArquivoComposicao.nomeArquivoXML))
                                        {
                                            nomeArquivoGerado = nomeAndByteXML.FirstOrDefault().Key;
                                        }
                                        else
                                        {
                                            nomeArquivoGerado = preExportacaoArquivoComposicao.nomeArquivoXML;
                                        }
                                    }
                                    else
                                    {
                                        preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                                        preExportacaoArquivoComposicao.observacao = "Arquivo Gerado";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The message here is the one GerarXML prepared; for a failure
                                    // outside its own checks it can be empty.
                                    preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                    preExportacaoArquivoComposicao.observacao = ex.Message;
                                }

                                // The same tipoDocumento test is repeated so that only the types
                                // that fetch XML reach the insert. When GerarXML threw, arquivoXml
                                // is still null, so the else below replaces the exception message
                                // with "Não foi encontrado o xml".
                                if (preExportacaoArquivoComposicao.tipoDocumento == 6 || preExportacaoArquivoComposicao.tipoDocumento == 10 && preExportacaoArquivoComposicao.emissaoEletronica == 1 || preExportacaoArquivoComposicao.tipoDocumento == 12 || preExportacaoArquivoComposicao.tipoDocumento == 59 || preExportacaoArquivoComposicao.tipoDocumento == 142)
                                {
                                    if (arquivoXml != null)
                                    {
                                        // Stores the XML bytes in this same transaction, with the
                                        // component's document keys, just as the PDF branch does.
                                        var xmlArquivoBinario = InseriArquivoBinario(trx, arquivoXml, null, nomeArquivoGerado,
                                            preExportacaoArquivoComposicao.grupo,
                                            preExportacaoArquivoComposicao.empresa,
                                            preExportacaoArquivoComposicao.filial,
                                            preExportacaoArquivoComposicao.unidade,
                                            preExportacaoArquivoComposicao.serie,
                                            preExportacaoArquivoComposicao.diferenciadorNumero,
                                            preExportacaoArquivoComposicao.cnpjCpfCodigo,
                                            preExportacaoArquivoComposicao.dtEmissao,
                                            preExportacaoArquivoComposicao.numeroSequencia,
                                            preExportacaoArquivoComposicao.tipoDocumento);

                                        // The id and the name are kept on the component for reuse
                                        // on a later run and for building the export.
                                        preExportacaoArquivoComposicao.idArquivoBinarioXml = xmlArquivoBinario.id;
                                        preExportacaoArquivoComposicao.nomeArquivoXML = nomeArquivoGerado;

                                        preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                                        preExportacaoArquivoComposicao.observacao = "Arquivo Gerado";
                                    }
                                    else
                                    {
                                        preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                        preExportacaoArquivoComposicao.observacao = "Não foi encontrado o xml";
                                    }
                                }
                            }
                            else
                            {
                                // An existing XML record is reused, and only the state changes.
                                preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                            }
                        }

                        //Quando o arquivo eh em texto
                        if (preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.TEXTO)
                        {
                            // Text output goes through the same report rendering as the PDF.
                            // GerarPDF switches to text output when tipoDocumentoGerar is TEXTO
                            // and names the file "EDI_<numeroSequencia>_<yyyyMMddHHmm>.txt".
                            Model.Arquivo.ArquivoBinario TextoArquivoBinario = null;
                            if (preExportacaoArquivoComposicao.idArquivoBinarioText != null)
                            {
                                DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinarioDAL = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
                                TextoArquivoBinario = arquivoBinarioDAL.get(preExportacaoArquivoComposicao.idArquivoBinarioText);
                            }

                            if (TextoArquivoBinario == null)
                            {
                                string nomeArquivoGerado = null;

                                // As in the PDF branch, a null result makes the state check throw,
                                // and the component is recorded as ProblemaGeracao by the catch
                                // below.
                                var retornoImprimir = GerarPDF(preExportacaoArquivoComposicao);

                                if (retornoImprimir.situacaoProcessamentoDocumentos == SituacaoProcessamento.ObtidoSucesso)
                                {
                                    RetornoImpressaoDocumento retornoImpressao = retornoImprimir.retornoImpressaoDocumento.FirstOrDefault();

                                    // A text file name already set on the component takes priority
                                    // over the generated EDI name.
                                    if (string.IsNullOrEmpty(preExportacaoArquivoComposicao.nomeArquivoText))
                                    {
                                        nomeArquivoGerado = retornoImpressao.nomeArquivoGerado;
                                    }
                                    else
                                    {
                                        nomeArquivoGerado = preExportacaoArquivoComposicao.nomeArquivoText;
                                    }

                                    var textoArquivoBinario = InseriArquivoBinario(trx, retornoImpressao.arquivoGerado, null, nomeArquivoGerado,
                                        preExportacaoArquivoComposicao.grupo,
                                        preExportacaoArquivoComposicao.empresa,
                                        preExportacaoArquivoComposicao.filial,
                                        preExportacaoArquivoComposicao.unidade,
                                        preExportacaoArquivoComposicao.serie,
                                        preExportacaoArquivoComposicao.diferenciadorNumero,
                                        preExportacaoArquivoComposicao.cnpjCpfCodigo,
                                        preExportacaoArquivoComposicao.dtEmissao,
                                        preExportacaoArquivoComposicao.numeroSequencia,
                                        preExportacaoArquivoComposicao.tipoDocumento);
                                    // The new id and the name are kept on the component for reuse
                                    // and for GravaArquivoExportacao.
                                    preExportacaoArquivoComposicao.idArquivoBinarioText = textoArquivoBinario.id;
                                    preExportacaoArquivoComposicao.dtGeracaoDocumento = System.DateTime.Now;

                                    preExportacaoArquivoComposicao.nomeArquivoText = nomeArquivoGerado;
                                    preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                                    preExportacaoArquivoComposicao.observacao = $"{retornoImprimir.mensagemResposta} {retornoImpressao.mensagemResposta}";
                                }
                                else
                                {
                                    RetornoImpressaoDocumento retornoImpressao = retornoImprimir.retornoImpressaoDocumento.FirstOrDefault();
                                    preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                    preExportacaoArquivoComposicao.observacao = $"{retornoImprimir.mensagemResposta} {retornoImpressao?.mensagemResposta}";
                                }
                            }
                            else
                            {
                                preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.Gerado;
                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building this component, from GerarPDF, from
                        // InseriArquivoBinario or from a null result, marks only this component
                        // ProblemaGeracao with the exception text, and the loop goes on with the
                        // next one.
                        preExportacaoArquivoComposicao.situacao = SituacaoPreDocumento.ProblemaGeracao;
                        preExportacaoArquivoComposicao.observacao = ex.Message;
                    }

                    // Every component is updated whatever its outcome, still inside the shared
                    // transaction.
                    preExportacaoArquivoComposicao.dtAlt = DateTime.Now;
                    preExportacaoArquivoComposicaoDAL.update(preExportacaoArquivoComposicao);
                }
                // One commit covers all new binary records and all component updates of this item.
                // If it is never reached, none of them are committed.
                trx.commit();
            }
        }

        /// <summary>
        /// Produces a single document for a component by one of two routes. When tipoDocumento is
        /// 10 and emissaoEletronica is 1, the PDF comes straight from the NFS-e service through
        /// GerarDANFSe. Otherwise a stored report, meaning a Relatorio plus one of its uploaded
        /// versions, is rendered by BLL.RPT.Imprimir against the "Context" database with the
        /// component's parameters. It returns null when the Relatorio is not found, and returns a
        /// result still marked ObtidaInformacao, with a message, when no usable uploaded version
        /// exists. Every exception is logged and then thrown again to gerarComposicao.
        /// </summary>
        private RetornoImpressao GerarPDF(PreExportacaoArquivoComposicao preExportacaoArquivoComposicao)
        {
            try
            {
                RetornoImpressao ret = new RetornoImpressao();
                // The default state is not ObtidoSucesso, so the callers treat every early return
                // below as a failure and copy its mensagemResposta into the component.
                ret.situacaoProcessamentoDocumentos = SituacaoProcessamento.ObtidaInformacao;

                if (preExportacaoArquivoComposicao.tipoDocumento == 10 && preExportacaoArquivoComposicao.emissaoEletronica == 1)
                {
                    BLL.NFSe.NFSe bll = new BLL.NFSe.NFSe();
                    // The service address is the URLEDIWS parameter followed by "/NFSe.asmx";
                    // GerarXML builds it the same way.
                    bll.Url = Logger.Logger.buscaParametro("URLEDIWS") + "/NFSe.asmx";
                    // Each nullable key is read with .Value, so a missing grupo, empresa, filial,
                    // unidade, diferenciadorNumero, serie or numeroSequencia throws
                    // InvalidOperationException, which the catch of this method logs and throws
                    // again.
                    byte[] pdfGerado = bll.GerarDANFSe(preExportacaoArquivoComposicao.grupo.Value,
                        preExportacaoArquivoComposicao.empresa.Value,
                        preExportacaoArquivoComposicao.filial.Value,
                        preExportacaoArquivoComposicao.unidade.Value,
                        preExportacaoArquivoComposicao.diferenciadorNumero.Value,
                        preExportacaoArquivoComposicao.serie.Value,
                        preExportacaoArquivoComposicao.numeroSequencia.Value);

                    // The braces without new add the document to the list that
                    // retornoImpressaoDocumento already holds, through its Add method, instead of
                    // assigning a new list. The file name is "NFS-e_" plus the chaveAcesso, so a
                    // null chaveAcesso gives "NFS-e_.pdf".
                    return new RetornoImpressao
                    {
                        situacaoProcessamentoDocumentos = SituacaoProcessamento.ObtidoSucesso,
                        retornoImpressaoDocumento = { new RetornoImpressaoDocumento{ arquivoGerado = pdfGerado, nomeArquivoGerado = $"NFS-e_{preExportacaoArquivoComposicao.chaveAcesso}.pdf",
                                                        situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.ObtidoSucesso} }
                    };

                }

                SolicitacaoImpressao solicitacao = new SolicitacaoImpressao();
                DAL.Repositorio.Arquivo.RelatorioUpload relatorioUploadDAL = new DAL.Repositorio.Arquivo.RelatorioUpload();
                // The report is loaded by the component's idRelatorio and is required for every
                // later step.
                Model.Arquivo.Relatorio relatorio = new DAL.Repositorio.Arquivo.Relatorio().getWhere(x => x.id == preExportacaoArquivoComposicao.idRelatorio).FirstOrDefault();
                if (relatorio == null)
                {
                    // Unlike the checks below, a missing report yields null instead of a result
                    // with a message.
                    return null;
                }

                Model.Arquivo.RelatorioUpload relatorioUpload = null;
                // Version choice: the uploaded version named on the component when
                // idRelatorioUpload is set, otherwise the latest version of the report. If the
                // named version is not found, the check below falls back to the latest one as
                // well.
                if (preExportacaoArquivoComposicao.idRelatorioUpload == null)
                {
                    if (relatorio == null)
                    {
                        ret.mensagemResposta = $"Relatório não informado";
                        return ret;
                    }

                    relatorioUpload = relatorioUploadDAL.buscaUltimaVersao(relatorio.id);
                }
                else
                {
                    relatorioUpload = relatorioUploadDAL.getWhere(x => x.id == preExportacaoArquivoComposicao.idRelatorioUpload).FirstOrDefault();
                }

                if (relatorioUpload == null)
                {
                    relatorioUpload = relatorioUploadDAL.buscaUltimaVersao(relatorio.id);
                }

                if (relatorioUpload == null)
                {
                    ret.mensagemResposta = $"Relatório código {relatorio.id} não encontrado";
                    return ret;
                }

                // A version record without content is rejected before any rendering is tried.
                if (relatorioUpload.conteudoArquivo == null)
                {
                    ret.mensagemResposta = $"Relatório código {relatorio.id} com conteudo vazio";
                    return ret;
                }

                // The database connection for rendering comes from the "Context" entry of the
                // application configuration, split into server, port, database, user and password
                // by hConnectionString.
                Model.RPT.ConexaoBancoDados conexaoBancoDados = new ConexaoBancoDados();
                hConnectionString s = null;
                try
                {
                    // If reading the configuration fails, the error is only logged and s stays
                    // null; the copies that follow then throw, and the catch of this method logs
                    // and throws that exception.
                    s = new hConnectionString(System.Configuration.ConfigurationManager.ConnectionStrings["Context"].ProviderName, System.Configuration.ConfigurationManager.ConnectionStrings["Context"].ConnectionString);
                }
                catch (Exception e)
                {
                    Logger.Logger.error(this.ToString(), e);
                }

                conexaoBancoDados.servidor = s.Servidor;
                conexaoBancoDados.porta = Convert.ToString(s.Porta);
                conexaoBancoDados.banco = s.NomeBanco;
                conexaoBancoDados.usuario = s.Usuario;
                conexaoBancoDados.senha = s.Senha;

                List<Parametro> parametros = new List<Parametro>();
                // The component's parametro field holds a JSON array that is deserialized into the
                // report parameters, replacing the empty list created just above.
                parametros = JsonConvert.DeserializeObject<List<Parametro>>(preExportacaoArquivoComposicao.parametro);

                string nomeArquivoPDF = "";
                Model.RPT.RPT rpt = new Model.RPT.RPT();
                rpt.idRelatorio = relatorio.id;
                rpt.idRelatorioUpload = relatorioUpload.id;
                rpt.conexaoBancoDados = conexaoBancoDados;
                rpt.parametros = parametros;

                // The output name depends on tipoDocumento. With numeroSequencia 123 and
                // chaveAcesso "K": 12 gives "NF-e_123-K.pdf", 6 gives "CT-e_123-K.pdf", 142 gives
                // "MDF-e_123-K.pdf", 10 gives "NFS_123.pdf" and 13 gives "CRT_123.pdf". Any other
                // code n gives "DOCn_123-K.pdf". For 7 the prefix is the idRelatorioUpload
                // followed by "FAT". A null chaveAcesso drops the "-K" part.
                if (preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.PDF || preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.PDF_XML)
                {
                    rpt.tipoArquivo = Model.RPT.tipoGeracao.PDF;
                    if (preExportacaoArquivoComposicao.tipoDocumento == 59)
                    {
                        nomeArquivoPDF = string.Format("CCe_{0}_{1}-{2}.pdf", (preExportacaoArquivoComposicao.tipoDocumento == 12 ? "NF-e" : "CT-e"), preExportacaoArquivoComposicao.numeroSequencia, preExportacaoArquivoComposicao.chaveAcesso);
                    }
                    else if (preExportacaoArquivoComposicao.tipoDocumento == 10)
                    {
                        nomeArquivoPDF = string.Format("NFS_{0}.pdf", preExportacaoArquivoComposicao.numeroSequencia);
                    }
                    else if (preExportacaoArquivoComposicao.tipoDocumento == 13)
                    {
                        nomeArquivoPDF = string.Format("CRT_{0}.pdf", preExportacaoArquivoComposicao.numeroSequencia);
                    }
                    else
                    {
                        string doc = preExportacaoArquivoComposicao.tipoDocumento == 12 ? "NF-e" : preExportacaoArquivoComposicao.tipoDocumento == 6 ? "CT-e" : preExportacaoArquivoComposicao.tipoDocumento == 7 ? preExportacaoArquivoComposicao.idRelatorioUpload + "FAT" : preExportacaoArquivoComposicao.tipoDocumento == 142 ? "MDF-e" : "DOC" + preExportacaoArquivoComposicao.tipoDocumento;
                        nomeArquivoPDF = string.Format("{0}_{1}{2}.pdf", doc, preExportacaoArquivoComposicao.numeroSequencia, (preExportacaoArquivoComposicao.chaveAcesso == null ? "" : "-" + preExportacaoArquivoComposicao.chaveAcesso));
                    }
                }
                else if (preExportacaoArquivoComposicao.tipoDocumentoGerar == Model.Enums.TipoDocumentoGerarPreDocumento.TEXTO)
                {
                    rpt.tipoArquivo = Model.RPT.tipoGeracao.TEXTO;
                    // The text name carries the moment of generation down to the minute, in
                    // yyyyMMddHHmm form. Two runs in the same minute get the same stored name,
                    // while InseriArquivoBinario still gives their temporary files distinct names
                    // on disk.
                    nomeArquivoPDF = string.Format("EDI_{0}_{1}.txt", preExportacaoArquivoComposicao.numeroSequencia, System.DateTime.Now.ToString("yyyyMMddHHmm"));
                }

                // GerarPDF is only called from the PDF, PDF_XML and TEXTO branches of
                // gerarComposicao, so one of the two branches above has always set the name by
                // this point.
                rpt.nomeArquivoPDF = nomeArquivoPDF;
                solicitacao.rpts.Add(rpt);

                BLL.RPT.Imprimir imprimir = new BLL.RPT.Imprimir();
                // The request holds exactly one report, so the result holds at most one document,
                // which is why callers read only the first.
                return imprimir.imprimir(solicitacao);
            }
            catch (Exception e)
            {
                Logger.Logger.error(ToString(), e);
                // Logging here and throwing again means the component's catch in gerarComposicao
                // records the message on the component as well.
                throw e;
            }
        }

        /// <summary>
        /// Fetches the XML text for one component and names its file. There are three sources:
        /// tipoDocumento 59 reads it with CartaCorrecaoBuscaXML, 10 asks the NFS-e service, and
        /// every other type calls buscaXML with the chaveAcesso and finalidadeXML. The text must be
        /// non-empty, and when finalidadeXML is 1 it must not carry the error marker. Any failure
        /// is logged and turned into a new Exception holding only msgErro, so the caller sees the
        /// prepared message and never the original one.
        /// </summary>
        private Dictionary<string, byte[]> GerarXML(DAL.Repositorio.Arquivo.PreExportacaoArquivoComposicao preExportacaoArquivoComposicaoDAL, PreExportacaoArquivoComposicao preExportacaoArquivoComposicao)
        {
            Dictionary<string, byte[]> dic = new Dictionary<string, byte[]>();
            // The only errors that set msgErro are the checks below. For any other failure, for
            // example the NFS-e service throwing, msgErro is still empty when it is thrown again,
            // and the original error reaches only the log.
            string msgErro = "";
            string conteudoXml = "";
            try
            {
                if (preExportacaoArquivoComposicao.tipoDocumento == 59)
                {
                    CartaCorrecaoExportarXml cce = preExportacaoArquivoComposicaoDAL.CartaCorrecaoBuscaXML(preExportacaoArquivoComposicao.grupo.Value,
                            preExportacaoArquivoComposicao.empresa.Value,
                            preExportacaoArquivoComposicao.filial.Value,
                            preExportacaoArquivoComposicao.unidade.Value,
                            preExportacaoArquivoComposicao.diferenciadorNumero.Value,
                            preExportacaoArquivoComposicao.numeroSequencia.Value);
                    if (cce == null)
                    {
                        // finalidadeXML 1 selects the emission message; every other value selects
                        // the cancellation message. The same rule chooses the file name below.
                        if (preExportacaoArquivoComposicao.finalidadeXML == 1)
                        {
                            msgErro = $"Não foi possível obter o XML de Emissão! O email não será enviado.";
                        }
                        else
                        {
                            msgErro = $"Não foi possível obter o XML de Cancelamento! O email não será enviado.";
                        }
                        throw new Exception(msgErro);
                    }
                    conteudoXml = cce.conteudoXml;
                }
                else if (preExportacaoArquivoComposicao.tipoDocumento == 10)
                {

                    BLL.NFSe.NFSe bll = new BLL.NFSe.NFSe();
                    bll.Url = Logger.Logger.buscaParametro("URLEDIWS") + "/NFSe.asmx";
                    // The NFS-e route takes the XML sent to the municipality straight from the
                    // service; a null or empty reply is caught by the emptiness check further
                    // down.
                    conteudoXml = bll.PegarXmlEnvioPrefeitura(preExportacaoArquivoComposicao.grupo.Value,
                        preExportacaoArquivoComposicao.empresa.Value,
                        preExportacaoArquivoComposicao.filial.Value,
                        preExportacaoArquivoComposicao.unidade.Value,
                        preExportacaoArquivoComposicao.diferenciadorNumero.Value,
                        preExportacaoArquivoComposicao.serie.Value,
                        preExportacaoArquivoComposicao.numeroSequencia.Value);

                }
                else
                {
                    // The repository is asked for the stored XML of this document type and access
                    // key for the given finalidadeXML, with the further arguments 0 and "PROC"
                    // passed as they are.
                    DocumentoEletronicoExportarXml docEletronicoXml = preExportacaoArquivoComposicaoDAL.buscaXML(preExportacaoArquivoComposicao.tipoDocumento.Value, preExportacaoArquivoComposicao.chaveAcesso, preExportacaoArquivoComposicao.finalidadeXML, 0, "PROC");
                    if (docEletronicoXml == null)
                    {
                        if (preExportacaoArquivoComposicao.finalidadeXML == 1)
                        {
                            msgErro = $"Não foi possível obter o XML de Emissão! O email não será enviado.";
                        }
                        else
                        {
                            msgErro = $"Não foi possível obter o XML de Cancelamento! O email não será enviado.";
                        }
                        throw new Exception(msgErro);
                    }
                    conteudoXml = docEletronicoXml.conteudoXml;
                }

                // Covers a record found with empty content as well as an empty reply from the
                // NFS-e service.
                if (string.IsNullOrEmpty(conteudoXml))
                {
                    if (preExportacaoArquivoComposicao.finalidadeXML == 1)
                    {
                        msgErro = $"Não foi possível obter o XML de Emissão! O email não será enviado.";
                    }
                    else
                    {
                        msgErro = $"Não foi possível obter o XML de Cancelamento! O email não será enviado.";
                    }
                    throw new Exception(msgErro);
                }

                // IndexOf greater than 0 rejects the text only when "<situacao>ERRO</situacao>"
                // appears after the first character; a marker at position 0, or in cancellation
                // XML, does not reject it.
                if (preExportacaoArquivoComposicao.finalidadeXML == 1 && conteudoXml.IndexOf("<situacao>ERRO</situacao>", 0) > 0)
                {
                    msgErro = $"Não foi possível obter o XML de Emissão! O email não será enviado.";
                    throw new Exception(msgErro);
                }

                string nomeArquivoXML = "";
                // Emission XML is named "<chaveAcesso>-<suffix>.xml": tipoDocumento 12 gives
                // "nfe", 6 gives "cte", 142 gives "mdfe", and any other type, here 10, gives
                // "nfse". For example, chaveAcesso "K" with type 142 gives "K-mdfe.xml". Any other
                // finalidadeXML gives "<chaveAcesso>-canc.xml".
                if (preExportacaoArquivoComposicao.finalidadeXML == 1)
                {
                    if (preExportacaoArquivoComposicao.tipoDocumento == 59)
                    {
                        nomeArquivoXML = string.Format("{0}-{1}.xml", preExportacaoArquivoComposicao.chaveAcesso, (preExportacaoArquivoComposicao.tipoDocumento == 12 ? "nfe" : "cte"));
                    }
                    else
                    {
                        nomeArquivoXML = string.Format("{0}-{1}.xml", preExportacaoArquivoComposicao.chaveAcesso, (preExportacaoArquivoComposicao.tipoDocumento == 12 ? "nfe" : (preExportacaoArquivoComposicao.tipoDocumento == 6 ? "cte" : (preExportacaoArquivoComposicao.tipoDocumento == 142 ? "mdfe" : "nfse"))));
                    }
                }
                else
                {
                    nomeArquivoXML = string.Format("{0}-canc.xml", preExportacaoArquivoComposicao.chaveAcesso);
                }

                // Util.Arquivo.generateByteFromString turns the text into the bytes that will be
                // stored; the dictionary then carries the single name and content pair back to the
                // caller.
                var arquivoXml = Util.Arquivo.generateByteFromString(conteudoXml);
                dic.Add(nomeArquivoXML, arquivoXml);
            }
            catch (Exception e)
            {
                // The full exception goes to the log, and only msgErro travels on to
                // gerarComposicao.
                Logger.Logger.error(ToString(), e);
                throw new Exception(msgErro);
            }
            return dic;
        }

        /// <summary>
        /// Stores one file as an ArquivoBinario record inside the given transaction. The content is
        /// written to a temporary file under arquivosgerados, read back, copied into a new record
        /// with the document keys, and the record is inserted; the temporary file is deleted
        /// afterwards. When arquivoString is non-empty it is written instead of the bytes, but
        /// every caller in this class passes null there, so the bytes are always what gets written.
        /// The returned record carries the new id that callers keep.
        /// </summary>
        private Model.Arquivo.ArquivoBinario InseriArquivoBinario(ITransacao trx, byte[] arquivo, string arquivoString, string nomeArquivo,
            int? grupo, int? empresa, int? filial, int? unidade, int? serie, int? diferenciadorNumero, string cnpjCpfCodigoEmissor, DateTime? dtEmissao, int? numeroSequencia, int? tipodocumento)
        {
            DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinarioDAL = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
            Model.Arquivo.ArquivoBinario arquivoBinarioSalvo = null;

            // A GUID is placed between the base name and the extension so that tasks running at
            // the same time with the same file name never share a temporary path; for example
            // "NF-e_123.pdf" becomes "NF-e_123" plus a GUID plus ".pdf". Only the path on disk
            // gets the GUID; the record keeps the plain name.
            string nomeArquivoUnico = Path.GetFileNameWithoutExtension(nomeArquivo) + Guid.NewGuid().ToString() + Path.GetExtension(nomeArquivo);
            string arquivoPath = Path.Combine(_DiretorioBase, "arquivosgerados", nomeArquivoUnico);
            if (string.IsNullOrEmpty(arquivoString))
            {
                Util.Arquivo.gravarArquivo(arquivoPath, arquivo);
            }
            else
            {
                Util.Arquivo.gravarArquivo(arquivoPath, arquivoString);
            }

            // The stored content and its size are taken from the bytes read back from disk, not
            // from the array that was passed in.
            byte[] conteudoArq = Util.Arquivo.FileToByteArray(arquivoPath);

            arquivoBinarioSalvo = new Model.Arquivo.ArquivoBinario();
            // The id is drawn from the repository's sequence before the insert, so the record
            // already has its key when inserir is called.
            arquivoBinarioSalvo.id = arquivoBinarioDAL.sequence();
            arquivoBinarioSalvo.dtinc = DateTime.Now;
            arquivoBinarioSalvo.grupo = grupo;
            arquivoBinarioSalvo.empresa = empresa;
            arquivoBinarioSalvo.filial = filial;
            arquivoBinarioSalvo.unidade = unidade;
            arquivoBinarioSalvo.serie = serie;
            arquivoBinarioSalvo.cnpjCpfCodigoEmissor = cnpjCpfCodigoEmissor;
            arquivoBinarioSalvo.dtEmissao = dtEmissao;
            arquivoBinarioSalvo.diferenciadorNumero = diferenciadorNumero;
            arquivoBinarioSalvo.numeroSequencia = numeroSequencia;
            arquivoBinarioSalvo.nomeArquivo = Path.GetFileNameWithoutExtension(nomeArquivo);
            // The extension is stored without its dot: ".pdf" becomes "pdf", and a name without an
            // extension gives an empty string. GravaArquivoExportacao rebuilds full names as
            // nomeArquivo + "." + extensao.
            arquivoBinarioSalvo.extensao = Path.GetExtension(nomeArquivo).Replace(".", string.Empty);
            arquivoBinarioSalvo.conteudoArquivo = conteudoArq;
            arquivoBinarioSalvo.tamanho = conteudoArq.Length;
            // The same tipoArquivo_id and idconfiguracaoarmazenamento are set on every record this
            // class creates.
            arquivoBinarioSalvo.tipoArquivo_id = 7;
            arquivoBinarioSalvo.tipoDocumento = tipodocumento;
            arquivoBinarioSalvo.idconfiguracaoarmazenamento = 1;
            // The object returned by inserir replaces the one that was built, and callers read the
            // id from it.
            arquivoBinarioSalvo = arquivoBinarioDAL.inserir(arquivoBinarioSalvo);

            // The temporary copy is removed only after the insert has returned, since the content
            // now lives in the record.
            Util.Arquivo.excluirArquivo(arquivoPath);
            return arquivoBinarioSalvo;
        }


        /// <summary>
        /// Builds and saves the export for one item in a single transaction. The export record
        /// takes the item's document keys and delivery settings. The generated components are then
        /// read in id order and their files sorted into three groups: files to link directly, PDFs
        /// to merge, and entries for a zip archive. The merged PDF and the zip are stored as new
        /// binary records, the export record is inserted, and one link row is written for each
        /// directly linked file. On any exception the transaction is rolled back, the error is
        /// logged and null is returned, which the caller records as ProblemaGeracao.
        /// </summary>
        public ExportacaoArquivo GravaArquivoExportacao(Model.Arquivo.PreExportacaoArquivo preExportacaoArquivo)
        {
            using (ITransacao trx = new Transacao())
            {
                trx.begin();

                try
                {
                    DAL.Repositorio.Arquivo.ArquivoBinario arquivoBinarioDAL = new DAL.Repositorio.Arquivo.ArquivoBinario(trx);
                    DAL.Repositorio.Arquivo.ExportacaoArquivo exportacaoArquivoDAL = new DAL.Repositorio.Arquivo.ExportacaoArquivo(trx);
                    DAL.Repositorio.Arquivo.ExportacaoArquivoParametro exportacaoArquivoParametroDAL = new DAL.Repositorio.Arquivo.ExportacaoArquivoParametro(trx);
                    DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario exportacaoArquivoArquivoBinarioDAL = new DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario(trx);
                    DAL.Repositorio.Arquivo.PreExportacaoArquivoComposicao preExportacaoArquivoComposicaoDAL = new DAL.Repositorio.Arquivo.PreExportacaoArquivoComposicao(trx);

                    ExportacaoArquivo exportacaoArquivo = new ExportacaoArquivo();
                    exportacaoArquivo.usuarioInclusao = preExportacaoArquivo.usuarioInclusao;
                    exportacaoArquivo.grupo = preExportacaoArquivo.grupo;
                    exportacaoArquivo.empresa = preExportacaoArquivo.empresa;
                    exportacaoArquivo.filial = preExportacaoArquivo.filial;
                    exportacaoArquivo.unidade = preExportacaoArquivo.unidade;
                    exportacaoArquivo.tipoDocumento = preExportacaoArquivo.tipoDocumento;
                    exportacaoArquivo.diferenciadorNumero = preExportacaoArquivo.diferenciadorNumero;
                    exportacaoArquivo.serie = preExportacaoArquivo.serie;
                    exportacaoArquivo.numeroSequencia = preExportacaoArquivo.numeroSequencia;
                    exportacaoArquivo.cnpjCpfCodigo = preExportacaoArquivo.cnpjCpfCodigo;
                    exportacaoArquivo.dtEmissao = preExportacaoArquivo.dtEmissao;
                    // The email subject, when present, doubles as the export description;
                    // otherwise the item's descricao is used.
                    exportacaoArquivo.descricao = string.IsNullOrEmpty(preExportacaoArquivo.emailAssunto) ? preExportacaoArquivo.descricao : preExportacaoArquivo.emailAssunto;
                    exportacaoArquivo.bloqueado = 2;
                    exportacaoArquivo.envioArquivoOk = 2;
                    exportacaoArquivo.wsTipoClient = 3;
                    // Exactly one delivery setup is applied, chosen by tipoEnvio. Any other
                    // tipoEnvio value leaves the record without delivery settings, and it is still
                    // inserted. Destination and reply addresses are trimmed, and each is left null
                    // when it was null.
                    if (preExportacaoArquivo.tipoEnvio == TipoEnvioPreDocumento.EMAIL)
                    {
                        string codigoHTMLEmail = preExportacaoArquivo.emailConteudo;
                        string assuntoEmail = preExportacaoArquivo.emailAssunto;
                        exportacaoArquivo.ExportacaoArquivoEmail(preExportacaoArquivo.emailDestinatario?.Trim(), preExportacaoArquivo.emailRetorno?.Trim(), assuntoEmail, codigoHTMLEmail, 2, preExportacaoArquivo.emailCopiaoculta, preExportacaoArquivo.emailCopia, preExportacaoArquivo.enviarUrl);
                    }
                    else if (preExportacaoArquivo.tipoEnvio == TipoEnvioPreDocumento.DIRETORIO_EDAT)
                    {
                        exportacaoArquivo.ExportacaoArquivoDiretorio(preExportacaoArquivo.diretorioExportacao);
                    }
                    else if (preExportacaoArquivo.tipoEnvio == TipoEnvioPreDocumento.FTP)
                    {
                        exportacaoArquivo.ExportacaoArquivoFTP(preExportacaoArquivo.ftpServidor, preExportacaoArquivo.ftpCaminhoPasta, preExportacaoArquivo.ftpPorta, preExportacaoArquivo.ftpTipoConexao, preExportacaoArquivo.ftpUsuario, preExportacaoArquivo.ftpSenha);
                    }
                    else if (preExportacaoArquivo.tipoEnvio == TipoEnvioPreDocumento.SFTP)
                    {
                        exportacaoArquivo.ExportacaoArquivoSFTP(preExportacaoArquivo.ftpServidor, preExportacaoArquivo.ftpCaminhoPasta, preExportacaoArquivo.ftpPorta, preExportacaoArquivo.ftpTipoConexao, preExportacaoArquivo.ftpUsuario, preExportacaoArquivo.ftpSenha);
                    }

                    // arquivoBinarioPDF collects the PDFs that will be merged into one file.
                    // arquivoBinario collects the records that will be linked to the export one by
                    // one, and arquivoParaCompactar collects name and content pairs for the zip
                    // archive.
                    List<Model.Arquivo.ArquivoBinario> arquivoBinarioPDF = new List<Model.Arquivo.ArquivoBinario>();
                    List<Model.Arquivo.ArquivoBinario> arquivoBinarioXML = new List<Model.Arquivo.ArquivoBinario>();
                    List<Model.Arquivo.ArquivoBinario> arquivoBinarioText = new List<Model.Arquivo.ArquivoBinario>();
                    List<Model.Arquivo.ArquivoBinario> arquivoBinario = new List<Model.Arquivo.ArquivoBinario>();
                    List<ArquivoParaCompactar> arquivoParaCompactar = new List<ArquivoParaCompactar>();
                    // Only components in the generated state are read, in id order, and that order
                    // decides the page order of the merged PDF and the entry order of the zip.
                    foreach (var preExportacaoArquivoComposicao in preExportacaoArquivoComposicaoDAL.buscaFilaGerada(preExportacaoArquivo.id).OrderBy(x => x.id))
                    {
                        Model.Arquivo.ArquivoBinario PDFArquivoBinario = null;
                        Model.Arquivo.ArquivoBinario XMLArquivoBinario = null;
                        Model.Arquivo.ArquivoBinario TEXTOArquivoBinario = null;

                        // Each component may contribute up to three files: a PDF, an XML and a
                        // text file, each loaded only when its id is set.
                        if (preExportacaoArquivoComposicao.idArquivoBinarioPdf != null)
                        {
                            PDFArquivoBinario = arquivoBinarioDAL.buscaPorId(preExportacaoArquivoComposicao.idArquivoBinarioPdf.Value);
                        }

                        if (preExportacaoArquivoComposicao.idArquivoBinarioXml != null)
                        {
                            XMLArquivoBinario = arquivoBinarioDAL.buscaPorId(preExportacaoArquivoComposicao.idArquivoBinarioXml.Value);
                        }

                        if (preExportacaoArquivoComposicao.idArquivoBinarioText != null)
                        {
                            TEXTOArquivoBinario = arquivoBinarioDAL.buscaPorId(preExportacaoArquivoComposicao.idArquivoBinarioText.Value);
                        }


                        // PDF routing: when both the item and the component have agruparPdf 1, the
                        // PDF goes to the merge list. Otherwise it goes into the zip when the
                        // item's compActar is 1, or is linked directly. Example with item
                        // agruparPdf 1 and compActar 1: component A with agruparPdf 1 is merged,
                        // and component B with agruparPdf 2 is zipped as "name.pdf".
                        if (PDFArquivoBinario != null)
                        {
                            if (preExportacaoArquivo.agruparPdf == 1)
                            {
                                if (preExportacaoArquivoComposicao.agruparPdf == 1)
                                {
                                    arquivoBinarioPDF.Add(PDFArquivoBinario);
                                }
                                else
                                {
                                    if (preExportacaoArquivo.compActar == 1)
                                    {
                                        arquivoParaCompactar.Add(new ArquivoParaCompactar(
                                            PDFArquivoBinario.nomeArquivo + "." + PDFArquivoBinario.extensao,
                                            PDFArquivoBinario.conteudoArquivo));
                                    }
                                    else
                                    {
                                        arquivoBinario.Add(PDFArquivoBinario);
                                    }
                                }
                            }
                            else
                            {
                                if (preExportacaoArquivo.compActar == 1)
                                {
                                    arquivoParaCompactar.Add(new ArquivoParaCompactar(
                                        PDFArquivoBinario.nomeArquivo + "." + PDFArquivoBinario.extensao,
                                        PDFArquivoBinario.conteudoArquivo));
                                }
                                else
                                {
                                    arquivoBinario.Add(PDFArquivoBinario);
                                }
                            }
                        }

                        // XML files are never merged; each one is zipped when compActar is 1 and
                        // linked directly otherwise.
                        if (XMLArquivoBinario != null)
                        {
                            arquivoBinarioXML.Add(XMLArquivoBinario);
                            if (preExportacaoArquivo.compActar == 1)
                            {
                                arquivoParaCompactar.Add(new ArquivoParaCompactar(
                                    XMLArquivoBinario.nomeArquivo + "." + XMLArquivoBinario.extensao,
                                    XMLArquivoBinario.conteudoArquivo));
                            }
                            else
                            {
                                arquivoBinario.Add(XMLArquivoBinario);
                            }
                        }

                        // Text files follow the same rule as the XML files.
                        if (TEXTOArquivoBinario != null)
                        {
                            arquivoBinarioText.Add(TEXTOArquivoBinario);
                            if (preExportacaoArquivo.compActar == 1)
                            {
                                arquivoParaCompactar.Add(new ArquivoParaCompactar(
                                    TEXTOArquivoBinario.nomeArquivo + "." + TEXTOArquivoBinario.extensao,
                                    TEXTOArquivoBinario.conteudoArquivo));
                            }
                            else
                            {
                                arquivoBinario.Add(TEXTOArquivoBinario);
                            }
                        }
                    }

                    // The PDFs are merged into ARQUIVOSZIPADO/<identificadordownload>.pdf, after
                    // creating that folder, and the result is read back into memory. With
                    // compActar 2 it is stored as a new record named "Documentos.pdf" and linked
                    // directly; with any other value it is added to the zip list under that name.
                    // The merged file on disk is deleted either way.
                    if (preExportacaoArquivo.agruparPdf == 1)
                    {
                        Util.Arquivo.createFolder(Path.Combine(_DiretorioBase, "ARQUIVOSZIPADO"));
                        string PDFagrupado = Path.Combine(_DiretorioBase, "ARQUIVOSZIPADO", preExportacaoArquivo.identificadordownload + ".pdf");

                        BLL.RPT.Imprimir bllConcat = new RPT.Imprimir();
                        bllConcat.Merge(PDFagrupado, arquivoBinarioPDF, false);

                        var arquivoBuscado = Util.Arquivo.FileToByteArray(PDFagrupado);

                        if (preExportacaoArquivo.compActar == 2)
                        {
                            var arquivoBinarioInserir = InseriArquivoBinario(trx, arquivoBuscado,
                                null,
                                nomeArquivo: "Documentos.pdf", preExportacaoArquivo.grupo,
                                preExportacaoArquivo.empresa,
                                preExportacaoArquivo.filial,
                                preExportacaoArquivo.unidade,
                                preExportacaoArquivo.serie,
                                preExportacaoArquivo.diferenciadorNumero,
                                preExportacaoArquivo.cnpjCpfCodigo,
                                preExportacaoArquivo.dtEmissao,
                                preExportacaoArquivo.numeroSequencia,
                                preExportacaoArquivo.tipoDocumento);
                            arquivoBinario.Add(arquivoBinarioInserir);
                        }
                        else
                        {
                            arquivoParaCompactar.Add(new ArquivoParaCompactar("Documentos.pdf", arquivoBuscado));
                        }
                        Util.Arquivo.excluirArquivo(PDFagrupado);
                    }

                    // The archive is named after the item: tipoDocumento 7 gives
                    // "FATURA_<numeroSequencia>", and any other code n gives
                    // "DOCn_<numeroSequencia>". The third format argument is null and formats as
                    // an empty string, so tipoDocumento 12 with numeroSequencia 123 gives
                    // "DOC12_123.zip".
                    if (preExportacaoArquivo.compActar == 1)
                    {
                        string nomeArquivoComplete = string.Format("{0}_{1}{2}", preExportacaoArquivo.tipoDocumento == 7 ? "FATURA" : "DOC" + preExportacaoArquivo.tipoDocumento, preExportacaoArquivo.numeroSequencia, null);
                        // All collected entries go into one archive, which is stored as a single
                        // record and linked like any other file.
                        var arquivoCompactado = ArquivoCompactado.CompressZip(arquivoParaCompactar);

                        var arquivoBinarioInserir = InseriArquivoBinario(trx, arquivoCompactado,
                            null,
                            nomeArquivo: nomeArquivoComplete + ".zip", preExportacaoArquivo.grupo,
                            preExportacaoArquivo.empresa,
                            preExportacaoArquivo.filial,
                            preExportacaoArquivo.unidade,
                            preExportacaoArquivo.serie,
                            preExportacaoArquivo.diferenciadorNumero,
                            preExportacaoArquivo.cnpjCpfCodigo,
                            preExportacaoArquivo.dtEmissao,
                            preExportacaoArquivo.numeroSequencia,
                            preExportacaoArquivo.tipoDocumento);
                        arquivoBinario.Add(arquivoBinarioInserir);
                    }

                    // The export record is inserted only after every file has been prepared,
                    // because each link row below needs its id.
                    exportacaoArquivo = exportacaoArquivoDAL.inserir(exportacaoArquivo);

                    foreach (var arquivoBinaryBr in arquivoBinario)
                    {
                        Model.Arquivo.ExportacaoArquivoArquivoBinario exportacaoArquivoArquivoBinario = new Model.Arquivo.ExportacaoArquivoArquivoBinario();
                        exportacaoArquivoArquivoBinario.idArquivoBinario = arquivoBinaryBr.id;
                        exportacaoArquivoArquivoBinario.idExportacaoArquivo = exportacaoArquivo.id;
                        // The attachment name is rebuilt from the stored base name and extension,
                        // for example "NF-e_123" and "pdf" give "NF-e_123.pdf".
                        exportacaoArquivoArquivoBinario.nomeArquivo = arquivoBinaryBr.nomeArquivo + "." + arquivoBinaryBr.extensao;
                        exportacaoArquivoArquivoBinario = exportacaoArquivoArquivoBinarioDAL.inserir(exportacaoArquivoArquivoBinario);
                    }

                    // One commit makes the export record, its links and the merged or zipped
                    // binaries visible together.
                    trx.commit();

                    return exportacaoArquivo;
                }
                catch (Exception e)
                {
                    Logger.Logger.error(ToString(), e);
                    // Rolling back discards everything inserted in this transaction, including the
                    // merged PDF and zip records. The component files committed earlier by
                    // gerarComposicao remain and can be reused on a later run.
                    trx.rollback();
                }

                return null;
            }
        }

        /// <summary>
        /// Runs the same steps as the background tasks, one item after another on the calling
        /// thread. It has no task counter, no _stoped gate and no NUMEROTHREAD limit, so every
        /// pending item the query returns is processed before it returns. It shares
        /// primeiraExecucao with the threaded entry point, so calling either one first clears it
        /// for both.
        /// </summary>
        public void TestProcessaFilaPreExportacaoArquivo()
        {
            try
            {
                foreach (var preExportacaoArquivo in new DAL.Repositorio.Arquivo.PreExportacaoArquivo().buscaFilaPendente(primeiraExecucao).OrderBy(x => x.dtinc))
                {
                    try
                    {
                        // A repository instance is created for each item, just as each background
                        // task creates its own.
                        DAL.Repositorio.Arquivo.PreExportacaoArquivo preExportacaoArquivoRepositorio = new DAL.Repositorio.Arquivo.PreExportacaoArquivo();
                        try
                        {
                            var situacao = preExportacaoArquivo.situacao;
                            preExportacaoArquivo.situacao = SituacaoPreDocumento.Gerando;
                            preExportacaoArquivoRepositorio.update(preExportacaoArquivo);

                            // Generation runs synchronously here, so the verificaFila check that
                            // follows always sees the component states this call has just
                            // committed.
                            gerarComposicao(preExportacaoArquivo);

                            if (!preExportacaoArquivoRepositorio.verificaFila(preExportacaoArquivo.id))
                            {
                                // As in the threaded path, a null result means the export
                                // transaction was rolled back, and the item is saved as
                                // ProblemaGeracao.
                                var exportacaoArquivo = GravaArquivoExportacao(preExportacaoArquivo);
                                preExportacaoArquivo.situacao = exportacaoArquivo == null ? SituacaoPreDocumento.ProblemaGeracao : SituacaoPreDocumento.Gerado;
                                preExportacaoArquivo.idExportacaoArquivo = exportacaoArquivo?.id;
                                preExportacaoArquivo.dtAlt = DateTime.Now;
                                preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                            }
                            else if (preExportacaoArquivoRepositorio.verificaFila(preExportacaoArquivo.id))
                            {
                                preExportacaoArquivo.situacao = SituacaoPreDocumento.ProblemaGeracao;
                                preExportacaoArquivo.dtAlt = DateTime.Now;
                                preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                            }
                            else
                            {
                                preExportacaoArquivo.situacao = situacao;
                                preExportacaoArquivo.dtAlt = DateTime.Now;
                                preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure anywhere in this item marks it ProblemaGeracao, and the
                            // loop goes on with the next item.
                            preExportacaoArquivo.situacao = SituacaoPreDocumento.ProblemaGeracao;
                            preExportacaoArquivoRepositorio.update(preExportacaoArquivo);
                            Logger.Logger.error(ToString(), e);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Logger.error(ToString(), e);
                    }

                    // Cleared after the first item, so later items and later calls pass false to
                    // buscaFilaPendente.
                    primeiraExecucao = false;
                }
            }
            catch (Exception e)
            {
                // Only a failure in reading or walking the queue reaches here; it is logged, and
                // processing of this call stops.
                Logger.Logger.error(ToString(), e);
            }
        }
    }
}
