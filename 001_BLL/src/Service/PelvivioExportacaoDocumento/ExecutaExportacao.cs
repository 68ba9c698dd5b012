/*
 * Runs scheduled document exports and their regeneration, then records the outcome per
 * destination. Executar stamps the schedule slot and skips it if a status row already exists for
 * that time or the time is still ahead. Otherwise it advances the document's file sequence, picks
 * a generator, retries generation and passes the result to GravaArquivoExportacao.
 * ExecutarRegeracao groups status rows returned by buscaRegeracao, regenerates once per group and
 * updates every row of the group through GravaRegeracaoArquivoExportacao. The exportacao field is
 * shared state that VerificaModoExportacao must set before any generator call, and both write
 * methods work inside one database transaction each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Model;
using Model.Arquivo;
using Model.Enums.ExportacaoDocumento;
using Model.Service;
using Newtonsoft.Json.Linq;
using Util;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// An instance keeps the generator chosen for the last document in exportacao, and every later
    /// call on the instance reads that same field, so two calls running at once on one instance
    /// would overwrite each other's choice.
    /// </summary>
    public class ExecutaExportacao
    {
        /// <summary>
        /// Set only by VerificaModoExportacao; gerarArquivo, regerarArquivo, trataNomeArquivo and
        /// trataParametroDestino are all called through it, including inside the two write methods,
        /// which rely on the value left by the caller.
        /// </summary>
        private Exportacao exportacao;

        /// <summary>
        /// Handles one slot of a document's schedule: datahora goes to name and parameter handling,
        /// while horario.dataHora is the time used to detect an earlier run and is stored on each
        /// status row; ishorarioNaoExecutado only changes how a failed or empty result is recorded.
        /// </summary>
        public void Executar(Horario horario, ExportacaoDocumento exportacaoDocumento,
            ExportacaoDocumentoHorario exportacaoDocumentoHorario, bool ishorarioNaoExecutado, DateTime? datahora)
        {
            Logger.Logger.debug(ToString(), $"Executando {exportacaoDocumento.descricao} o Horario das {horario.dataHora}",
                $"Hora de Execução {DateTime.Now}");
            DAL.Repositorio.ExportacaoDocumento exportacaoDocumentoRepositorio =
                new DAL.Repositorio.ExportacaoDocumento();
            DAL.Repositorio.ExportacaoDocumentoHorario ExportDocHorRepositorio =
                new DAL.Repositorio.ExportacaoDocumentoHorario();
            DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus
                exportacaoDocumentoDestinoHorarioStatus =
                    new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus();
            // Re-reads the slot from the repository by key, so the update below writes onto the
            // stored row rather than onto the caller's possibly stale copy.
            ExportacaoDocumentoHorario exportDocHor =
                ExportDocHorRepositorio.get(exportacaoDocumentoHorario.key());

            // This is stamped before the duplicate and future-time check, so dtUltimaGeracao moves
            // to horario.dataHora even for a slot that then returns without generating anything.
            exportDocHor.dtUltimaGeracao = horario.dataHora;
            ExportDocHorRepositorio.update(exportDocHor);

            // A status row with this slot id and exactly this execution time means the slot has
            // already been processed, and a time later than now is not due yet; both cases return
            // before the sequence is touched.
            if (exportacaoDocumentoDestinoHorarioStatus.getWhere(x =>
                        x.idExportacaoDocumentoHorario_id == exportDocHor.id &&
                        x.dtHoraExecucao == horario.dataHora).FirstOrDefault() != null ||
                    horario.dataHora > DateTime.Now)
                return;

            // The document is re-read and its sequence saved as one higher before generation, e.g.
            // 41 becomes 42, so the generator and the name built below see the advanced value.
            exportacaoDocumento = exportacaoDocumentoRepositorio.get(exportacaoDocumento.key());
            exportacaoDocumento.sequenciaArquivo++;
            exportacaoDocumentoRepositorio.update(exportacaoDocumento);

            // Must run before trataNomeArquivo, because that call and the generation loop go
            // through the generator this sets.
            VerificaModoExportacao(exportacaoDocumento);
            // The name is worked out once and reused by every retry below, so all attempts produce
            // the same file name.
            var nomeArquivoTratado =
                exportacao.trataNomeArquivo(exportacaoDocumento, exportacaoDocumento.nomeArquivo, datahora);

            ArquivoExportacao arquivoExportacao = null;

            // Trace of the loop: each pass adds one; while erro stays true the pass sleeps and
            // repeats as long as the count is at most 5. On the sixth failing pass the count is 6,
            // there is no sleep and the loop ends, so a slot gets up to six attempts and waits up
            // to five times 30 seconds.
            var contadorFalha = 0;
            do
            {
                arquivoExportacao = exportacao.gerarArquivo(exportacaoDocumento, exportDocHor, nomeArquivoTratado, ishorarioNaoExecutado, datahora);
                contadorFalha += 1;
                if (arquivoExportacao.erro && (contadorFalha <= 5))
                    Thread.Sleep(new TimeSpan(0, 0, 30)); //aguarda 30 segundos 
            } while (arquivoExportacao.erro && (contadorFalha <= 5));

            // Holds the attempts actually made: 1 for a first-try success, 3 if the third attempt
            // succeeded, 6 when every attempt failed.
            arquivoExportacao.numeroTentativa = contadorFalha;


            // Runs only when generation reported neither an error nor an empty file, and sets
            // arquivoVazio from the content itself.
            if (!arquivoExportacao.erro && !arquivoExportacao.arquivoVazio)
            {
                // With a null arquivo the null-conditional makes the first test compare null with
                // 0, which is false, so the second test is what marks it empty; a zero-length
                // arquivo is caught by the first test.
                if (arquivoExportacao.arquivo?.Length <= 0 || arquivoExportacao.arquivo == null)
                {
                    arquivoExportacao.arquivoVazio = true;
                }
                else
                {
                    arquivoExportacao.arquivoVazio = false;
                }
            }


            //execução do erro, retornando a sequencia anterior caso retorne erro depois de 30 segundos
            if (arquivoExportacao.erro)
            {
                // Re-reads before decrementing so the change applies to the value stored at that
                // moment: after a failed run the 42 saved above goes back to 41, and the next run
                // advances to 42 again.
                exportacaoDocumento = exportacaoDocumentoRepositorio.get(exportacaoDocumento.key());
                exportacaoDocumento.sequenciaArquivo--;
                exportacaoDocumentoRepositorio.update(exportacaoDocumento);
            }

            // Reached on success, empty file and error alike, so every outcome leaves status rows,
            // and those rows are what the check near the top uses to skip this slot later.
            GravaArquivoExportacao(horario, exportacaoDocumento, exportDocHor, arquivoExportacao, ishorarioNaoExecutado, datahora);
        }

        /// <summary>
        /// Rows are grouped on execution time, slot, file name, situation, report ids and link, so
        /// rows that differ only in destination fall into one group, get one regeneration and then
        /// have each row updated from that same result.
        /// </summary>
        public void ExecutarRegeracao()
        {
            DAL.Repositorio.ExportacaoDocumento exportacaoDocumentoRepositorio =
                new DAL.Repositorio.ExportacaoDocumento();
            DAL.Repositorio.ExportacaoDocumentoHorario exportDocHorRepositorio =
                new DAL.Repositorio.ExportacaoDocumentoHorario();
            DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus
                exportacaoDocumentoDestinoHorarioStatus =
                    new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus();

            //busca todos os horaraios com status que necessitam de geração
            foreach (var group in exportacaoDocumentoDestinoHorarioStatus.buscaRegeracao().GroupBy(x => new
                     {
                         x.dtHoraExecucao,
                         x.idExportacaoDocumentoHorario_id,
                         x.nomeArquivo,
                         x.situacaoArquivo,
                         x.idRelatorio,
                         x.idRelatorioUpload,
                         x.urlLatromi
                     }).ToList())
            {
                // The first row of the group stands for all of them when loading the slot and
                // document and when calling regerarArquivo.
                var exportacaoDocumentoDestinoHorarioStatus2 = group.FirstOrDefault();
                if (exportacaoDocumentoDestinoHorarioStatus2 != null)
                {
                    Logger.Logger.debug(ToString(), $"Executando {exportacaoDocumentoDestinoHorarioStatus2.nomeArquivo} o Horario das {exportacaoDocumentoDestinoHorarioStatus2.dtHoraExecucao}",
                        $"Hora de Execução {DateTime.Now}");

                    // The slot is found from the status row, and the document from the slot's
                    // idExportacaoDocumento_id.
                    var exportacaoDocHor = exportDocHorRepositorio.get(exportacaoDocumentoDestinoHorarioStatus2.idExportacaoDocumentoHorario_id);
                    var exportacaoDocumento = exportacaoDocumentoRepositorio.get(exportacaoDocHor.idExportacaoDocumento_id);

                    // Looks for any status row of this slot at the group's execution time; when
                    // none is found the return ends the whole method, so groups after this one are
                    // not processed in that call.
                    var executacaoHorarioExecutado =
                        exportacaoDocumentoDestinoHorarioStatus.getWhere(
                            x => x.idExportacaoDocumentoHorario_id == exportacaoDocHor.id &&
                                 x.dtHoraExecucao == exportacaoDocumentoDestinoHorarioStatus2.dtHoraExecucao).FirstOrDefault();

                    if (executacaoHorarioExecutado == null)
                        return;

                    // Chosen again for each group, because groups can belong to documents with
                    // different tipoExportacao values.
                    VerificaModoExportacao(exportacaoDocumento);

                    ArquivoExportacao arquivoExportacao = null;

                    var contadorFalha = 0;
                    do
                    {
                        // Same retry pattern as Executar: up to six attempts, with a 30-second
                        // pause after each of the first five failures.
                        arquivoExportacao = exportacao.regerarArquivo(exportacaoDocumento, exportacaoDocumentoDestinoHorarioStatus2);
                        contadorFalha += 1;
                        if (arquivoExportacao.erro && (contadorFalha <= 5))
                            Thread.Sleep(new TimeSpan(0, 0, 30)); //aguarda 30 segundos 
                    } while (arquivoExportacao.erro && (contadorFalha <= 5));

                    // The attempt count is stored on the result the same way as in Executar: 1 to
                    // 6.
                    arquivoExportacao.numeroTentativa = contadorFalha;

                    // Same empty-content check as in Executar: a null or zero-length arquivo turns
                    // into arquivoVazio when no error was reported.
                    if (!arquivoExportacao.erro && !arquivoExportacao.arquivoVazio)
                    {
                        if (arquivoExportacao.arquivo?.Length <= 0 || arquivoExportacao.arquivo == null)
                        {
                            arquivoExportacao.arquivoVazio = true;
                        }
                        else
                        {
                            arquivoExportacao.arquivoVazio = false;
                        }
                    }

                    //execução do erro, retornando a sequencia anterior caso retorne erro depois de 30 segundos
                    if (arquivoExportacao.erro)
                    {
                        exportacaoDocumento = exportacaoDocumentoRepositorio.get(exportacaoDocumento.key());
                        exportacaoDocumento.sequenciaArquivo--;
                        exportacaoDocumentoRepositorio.update(exportacaoDocumento);
                    }

                    // Each row of the group gets its own call and transaction, but all share one
                    // arquivoExportacao; the first successful call stores the binary and writes
                    // its id back into that object, so later rows load that binary instead of
                    // storing another copy.
                    foreach (var exportacaoDocumentoDestinoHorarioStatus1 in @group)
                    {
                        exportacaoDocumentoDestinoHorarioStatus2 = exportacaoDocumentoDestinoHorarioStatus1;
                        GravaRegeracaoArquivoExportacao(exportacaoDocumento, exportacaoDocumentoDestinoHorarioStatus2, arquivoExportacao);
                    }
                }
            }
        }

        /// <summary>
        /// tipoExportacao 1 selects RPT and 2 selects Latromi; any other value leaves exportacao as
        /// it was, whether that is the generator from an earlier call or still unset.
        /// </summary>
        public void VerificaModoExportacao(ExportacaoDocumento exportacaoDocumento)
        {
            switch (exportacaoDocumento.tipoExportacao)
            {
                case 1:
                    exportacao = new RPT();
                    break;
                case 2:
                    exportacao = new Latromi();
                    break;

            }
        }

        /// <summary>
        /// Writes, for every destination of the document, one status row, and on success one export
        /// record per destination, all in a single transaction; if anything throws, nothing from
        /// this call is kept.
        /// </summary>
        public void GravaArquivoExportacao(Horario horario, ExportacaoDocumento exportacaoDocumento, ExportacaoDocumentoHorario exportacaoDocumentoHorario,
            ArquivoExportacao arquivoExportacao, bool ishorarioNaoExecutado, DateTime? datahora)
        {
            // Every repository below is built on this transaction, so the commit at the end covers
            // the binary, the export records, their links and the status rows together.
            using (var tran = new DAL.Transacao().begin())
            {
                try
                {
                    var exportacaoDocumentoDestinoRepositorio =
                        new DAL.Repositorio.ExportacaoDocumentoDestino(tran);
                    var exportacaoDocumentoDestinoParametroRepositorio =
                        new DAL.Repositorio.ExportacaoDocumentoDestinoParametro(tran);
                    var exportacaoDocumentoDestinoHorarioStatusRepositorio =
                        new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus(
                            tran);
                    var exportacaoDocumentoDestinoHorarioStatusParametroRepositorio =
                        new DAL.Repositorio.
                            ExportacaoDocumentoDestinoHorarioStatusParametro(tran);
                    var arquivoBinarioRepositorio = new DAL.Repositorio.Arquivo.ArquivoBinario(tran);
                    var exportacaoArquivoRepositorio =
                        new DAL.Repositorio.Arquivo.ExportacaoArquivo(tran);
                    var exportacaoArquivoParametroRepositorio =
                        new DAL.Repositorio.Arquivo.ExportacaoArquivoParametro(tran);
                    var exportacaoArquivoArquivoBinarioRepositorio =
                        new DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario(tran);

                    var exportacaoDocumentoDestinos =
                        new List<Model.ExportacaoDocumentoDestino>();
                    // The list created on the line above is replaced at once by this query; when
                    // the document has no destinations the loop does nothing, no status row is
                    // written, and Executar's duplicate check will not find this slot next time.
                    exportacaoDocumentoDestinos =
                        exportacaoDocumentoDestinoRepositorio.buscarTodosPorExportacao(exportacaoDocumento.id);

                    // Declared outside the loop so the file content is stored once, for the first
                    // destination that reaches the success branch, and every other destination
                    // links to that same binary.
                    ArquivoBinario arquivoBinario = null;

                    foreach (var exportacaoDocumentoDestino in exportacaoDocumentoDestinos)
                    {
                        var listaExportacaoArquivoParametros = new List<ExportacaoArquivoParametro>();

                        var exportacaoArquivo = new Model.Arquivo.ExportacaoArquivo();
                        exportacaoArquivo.usuarioInclusao = exportacaoDocumento.usuarioInclusao;
                        exportacaoArquivo.grupo = exportacaoDocumento.grupo;
                        exportacaoArquivo.empresa = exportacaoDocumento.empresa;
                        exportacaoArquivo.filial = exportacaoDocumento.filial;
                        exportacaoArquivo.unidade = exportacaoDocumento.unidade;
                        exportacaoArquivo.bloqueado = 2;
                        exportacaoArquivo.envioArquivoOk = 2;


                        var exportacaoDocumentoDestinoHorarioStatus = new Model.ExportacaoDocumentoDestinoHorarioStatus();
                        // The id comes from the sequence before the row is inserted, which lets
                        // the parameter rows further down point at it without a second query.
                        exportacaoDocumentoDestinoHorarioStatus.id = (long)exportacaoDocumentoDestinoHorarioStatusRepositorio.sequence();
                        exportacaoDocumentoDestinoHorarioStatus.dtinc = DateTime.Now;
                        exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucao = horario.dataHora;
                        exportacaoDocumentoDestinoHorarioStatus.idExportacaoDocumentoDestino_id = exportacaoDocumentoDestino.id;
                        exportacaoDocumentoDestinoHorarioStatus.idExportacaoDocumentoHorario_id = exportacaoDocumentoHorario.id;
                        exportacaoDocumentoDestinoHorarioStatus.nomeArquivo = arquivoExportacao.nomeArquivo;
                        exportacaoDocumentoDestinoHorarioStatus.idRelatorio = arquivoExportacao.idRelatorio;
                        exportacaoDocumentoDestinoHorarioStatus.idRelatorioUpload = arquivoExportacao.idRelatorioUpload;
                        exportacaoDocumentoDestinoHorarioStatus.urlLatromi = arquivoExportacao.LinkArquivo;
                        exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI = arquivoExportacao.grupoLoteExportacaoEDI;
                        exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI = arquivoExportacao.empresaLoteExportacaoEDI;
                        exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI = arquivoExportacao.idLoteExportacaoEDI;

                        // Stored binary, export record and link are created only when generation
                        // neither failed nor came back empty; the other outcomes only set
                        // situation and flags on the status row.
                        if (!arquivoExportacao.erro && !arquivoExportacao.arquivoVazio)
                        {
                            if (arquivoBinario == null)
                            {
                                // A GUID goes between the base name and the extension so that
                                // parallel or repeated runs of the same file never clash in the
                                // folder: relatorio.csv becomes relatorio<guid>.csv.
                                var nomeArquivo = Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo) +
                                                  Guid.NewGuid() + Path.GetExtension(arquivoExportacao.nomeArquivo);
                                var pathArquivo =
                                    Path.Combine(
                                        AppDomain.CurrentDomain.BaseDirectory.ToString(), "arquivosgerados",
                                        nomeArquivo);

                                // The content makes a round trip through a file under the
                                // application's base folder and is read back as a byte array, and
                                // the temporary file is deleted once the binary row is inserted.
                                Util.Arquivo.gravarArquivo(pathArquivo, arquivoExportacao.arquivo);
                                var exportacaoBinary = Util.Arquivo.FileToByteArray(pathArquivo);

                                arquivoBinario = new Model.Arquivo.ArquivoBinario();
                                arquivoBinario.id = (long)arquivoBinarioRepositorio.sequence();
                                arquivoBinario.grupo = exportacaoDocumento.grupo;
                                arquivoBinario.empresa = exportacaoDocumento.empresa;
                                arquivoBinario.filial = exportacaoDocumento.filial;
                                arquivoBinario.unidade = exportacaoDocumento.unidade;
                                arquivoBinario.nomeArquivo = Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo);
                                // The extension is kept without its dot: .csv is stored as csv,
                                // and a name without an extension gives an empty string.
                                arquivoBinario.extensao = Path.GetExtension(arquivoExportacao.nomeArquivo).Replace(".", string.Empty);
                                arquivoBinario.conteudoArquivo = exportacaoBinary;
                                arquivoBinario.tamanho = exportacaoBinary.Length;
                                arquivoBinario.tipoArquivo_id = 7;
                                arquivoBinario.dtinc = DateTime.Now;
                                arquivoBinario.idconfiguracaoarmazenamento = 1;
                                arquivoBinario = arquivoBinarioRepositorio.inserir(arquivoBinario);
                                Util.Arquivo.excluirArquivo(pathArquivo);
                            }
                            exportacaoArquivo.descricao = exportacaoDocumento.descricao;
                            if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.Email)
                            {
                                var emailTexto = exportacaoDocumentoDestino.emailTexto;
                                var emailAssunto = exportacaoDocumentoDestino.emailAssunto;
                                // Subject and body first go through the generator's own name
                                // handling with datahora, then {NOMEARQUIVO} is replaced,
                                // case-insensitively, by the generated file name without
                                // extension.
                                emailAssunto = exportacao.trataNomeArquivo(exportacaoDocumento, emailAssunto, datahora);
                                emailAssunto = Regex.Replace(emailAssunto, "{NOMEARQUIVO}",
                                    Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo),
                                    RegexOptions.IgnoreCase);
                                emailTexto = exportacao.trataNomeArquivo(exportacaoDocumento, emailTexto, datahora);
                                emailTexto = Regex.Replace(emailTexto, "{NOMEARQUIVO}",
                                    Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo),
                                    RegexOptions.IgnoreCase);

                                // {URL} is filled only when the destination sends a link instead
                                // of an attachment and the document uses tipoExportacao 2, the
                                // Latromi generator; in every other case the text keeps the
                                // placeholder as written.
                                if (exportacaoDocumentoDestino.emailModoEnvioAnexo == ModoEnvioAnexo.Link &&
                                    exportacaoDocumento.tipoExportacao == 2)
                                {
                                    // The plain link is kept when the URLIXLANOR parameter is
                                    // empty or the encryption request fails. In that case {URL}
                                    // still gets a value.
                                    string link;
                                    link = arquivoExportacao.LinkArquivo;

                                    var url = Logger.Logger.buscaParametro("URLIXLANOR");
                                    if (url != "")
                                    {
                                        // Posts the plain link to the EncryptUrl operation on the
                                        // service whose base address comes from the URLIXLANOR
                                        // parameter; only a response with situacao Sucesso is
                                        // read.
                                        RestCliente rest = new RestCliente(url + "/web/services/cryptoprovider.svc/rest/",
                                            MetodoEnvio.POST, "application/json", "EncryptUrl");
                                        rest.postDados = "{url:" + arquivoExportacao.LinkArquivo + "} ";

                                        RestRetorno rr = rest.MakeRequest();
                                        if (rr.situacao == SituacaoRetorno.Sucesso)
                                        {
                                            // The response is parsed as JSON and its absoluteUrl
                                            // property replaces the plain link used for {URL}.
                                            var retorno = Newtonsoft.Json.Linq.JObject.Parse(rr.retorno);
                                            link = (string)retorno["absoluteUrl"];
                                        }
                                    }
                                    emailTexto = Regex.Replace(emailTexto, "{URL}", link,
                                        RegexOptions.IgnoreCase);
                                }

                                // Email fields come from the destination; recipient, reply
                                // address, and the subject and body built above are all set on the
                                // export record in this one call.
                                exportacaoArquivo.ExportacaoArquivoEmail(exportacaoDocumentoDestino.emailDestinatario,
                                    exportacaoDocumentoDestino.emailRetorno, emailAssunto, emailTexto, 2, null, null,
                                    2);
                            }
                            else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.Diretorio)
                            {
                                exportacaoArquivo.ExportacaoArquivoDiretorio(exportacaoDocumentoDestino.diretorioDestino);
                            }
                            else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.FTP)
                            {
                                exportacaoArquivo.ExportacaoArquivoFTP(exportacaoDocumentoDestino.ftpServidor,
                                    exportacaoDocumentoDestino.ftpCaminhoPasta, exportacaoDocumentoDestino.ftpPorta,
                                    exportacaoDocumentoDestino.ftpTipoConexao, exportacaoDocumentoDestino.ftpUsuario,
                                    exportacaoDocumentoDestino.ftpSenha);
                            }
                            else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.SFTP)
                            {
                                exportacaoArquivo.ExportacaoArquivoSFTP(exportacaoDocumentoDestino.ftpServidor,
                                    exportacaoDocumentoDestino.ftpCaminhoPasta, exportacaoDocumentoDestino.ftpPorta,
                                    exportacaoDocumentoDestino.ftpTipoConexao, exportacaoDocumentoDestino.ftpUsuario,
                                    exportacaoDocumentoDestino.ftpSenha);
                            }
                            else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.WebService)
                            {
                                //Trata os parametros
                                listaExportacaoArquivoParametros = exportacao.trataParametroDestino(exportacaoDocumento,
                                    exportacaoDocumentoDestino, arquivoExportacao, Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo), datahora);

                                // The connection and certificate settings for the web-service
                                // destination are copied from the destination onto the export
                                // record, with its enum settings passed as integers.
                                exportacaoArquivo.ExportacaoArquivoWebService(exportacaoDocumentoDestino.wsUrlEnvio,
                                    exportacaoDocumentoDestino.wsResourseEnvio, exportacaoDocumentoDestino.wsUsuario,
                                    exportacaoDocumentoDestino.wsSenha, exportacaoDocumentoDestino.wsidArquivoBinarioCertificado,
                                    exportacaoDocumentoDestino.wsSenhaCertificado, exportacaoDocumentoDestino.wsCodigoIdentificadorCertificado,
                                    (int)exportacaoDocumentoDestino.wsMetodoEnvio, (int)exportacaoDocumentoDestino.wsTipoConteudo,
                                    (int)exportacaoDocumentoDestino.wsTipoConteudoRetorno, exportacaoDocumentoDestino.wsTipoClient);
                            }
                            // The record is inserted first so its generated id is known to the
                            // parameter rows and the binary link that follow.
                            exportacaoArquivo = exportacaoArquivoRepositorio.inserir(exportacaoArquivo);

                            // Only the WebService branch fills this list; for email, directory,
                            // FTP and SFTP destinations it stays empty and nothing is inserted
                            // here.
                            foreach (var exportacaoArquivoParametro in listaExportacaoArquivoParametros)
                            {
                                exportacaoArquivoParametro.idExportacaoArquivo_Id = exportacaoArquivo.id;
                                exportacaoArquivoParametroRepositorio.inserir(exportacaoArquivoParametro);
                            }

                            // Ties this destination's export record to the shared binary, so
                            // several records can point at one stored file.
                            var exportacaoArquivoArquivoBinario = new Model.Arquivo.ExportacaoArquivoArquivoBinario();
                            exportacaoArquivoArquivoBinario.idExportacaoArquivo = exportacaoArquivo.id;
                            exportacaoArquivoArquivoBinario.idArquivoBinario = arquivoBinario.id;
                            exportacaoArquivoArquivoBinario = exportacaoArquivoArquivoBinarioRepositorio.inserir(exportacaoArquivoArquivoBinario);


                            exportacaoDocumentoDestinoHorarioStatus.idExportacaoArquivo_id = exportacaoArquivo.id;
                            // On success the status row points at the export record, regerar is 2
                            // and visualizado is 1.
                            exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo = SituacaoArquivoExportacao.Arquivo_gerado_com_sucesso;
                            exportacaoDocumentoDestinoHorarioStatus.regerar = 2;
                            exportacaoDocumentoDestinoHorarioStatus.visualizado = 1;
                        }
                        else if (ishorarioNaoExecutado)
                        {
                            // Checked before the empty and error cases, so for an unexecuted slot
                            // any failed or empty result is recorded as cancelled by the system
                            // with regerar 1, whichever of the two it was.
                            exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo =
                                SituacaoArquivoExportacao.Exportação_cancelado_pelo_sistema;
                            exportacaoDocumentoDestinoHorarioStatus.regerar = 1;
                            exportacaoDocumentoDestinoHorarioStatus.visualizado = 2;
                        }
                        else if (arquivoExportacao.arquivoVazio)
                        {
                            // An empty file is not treated as a failure: regerar stays 2 and
                            // visualizado 1, the same flags as a success but with no export
                            // record.
                            exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo =
                                SituacaoArquivoExportacao.Arquivo_vazio;
                            exportacaoDocumentoDestinoHorarioStatus.regerar = 2;
                            exportacaoDocumentoDestinoHorarioStatus.visualizado = 1;
                        }
                        else if (arquivoExportacao.erro)
                        {
                            // A failure keeps the generator's message and sets regerar to 1.
                            exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo = SituacaoArquivoExportacao.Arquivo_gerado_com_erro;
                            exportacaoDocumentoDestinoHorarioStatus.regerar = 1;
                            exportacaoDocumentoDestinoHorarioStatus.visualizado = 2;
                            exportacaoDocumentoDestinoHorarioStatus.mensagemErro = arquivoExportacao.erroImportacao;
                        }

                        // One status row is inserted for each destination, whatever the outcome,
                        // and each gets its own sequence id.
                        exportacaoDocumentoDestinoHorarioStatusRepositorio.inserir(exportacaoDocumentoDestinoHorarioStatus);

                        //Insere parametros do Status, para consultas futuras sobre o que foi gerado
                        foreach (var arquivoExportacaoParametro in arquivoExportacao.parametros.OrderBy(x => x.ordem))
                        {
                            // Each generated parameter is copied, in ordem order, as a child of
                            // this destination's status row, so every destination gets its own
                            // copy of the full parameter list.
                            var exportacaoDocumentoDestinoHorarioStatusParametro = new Model.ExportacaoDocumentoDestinoHorarioStatusParametro();
                            exportacaoDocumentoDestinoHorarioStatusParametro.idExPortdoCDeSthorStat_id = exportacaoDocumentoDestinoHorarioStatus.id;
                            exportacaoDocumentoDestinoHorarioStatusParametro.nome = arquivoExportacaoParametro.nome;
                            exportacaoDocumentoDestinoHorarioStatusParametro.valor = arquivoExportacaoParametro.valor;
                            exportacaoDocumentoDestinoHorarioStatusParametroRepositorio.inserir(exportacaoDocumentoDestinoHorarioStatusParametro);
                        }
                    }

                    // Committed only after all destinations are done, so a failure on any
                    // destination also discards the rows already built for earlier ones.
                    tran.commit();
                }
                catch (Exception e)
                {
                    // After the rollback the exception is logged and not rethrown, so Executar
                    // returns normally even when nothing was saved.
                    tran.rollback();
                    Logger.Logger.error(ToString(), e);
                }
            }
        }

        /// <summary>
        /// Updates one existing status row with a regenerated result, in its own transaction,
        /// instead of inserting new rows, and sets regerar to 2 whatever the outcome.
        /// </summary>
        public void GravaRegeracaoArquivoExportacao(ExportacaoDocumento exportacaoDocumento, Model.ExportacaoDocumentoDestinoHorarioStatus exportacaoDocumentoDestinoHorarioStatus, ArquivoExportacao arquivoExportacao)
        {
            using (var tran = new DAL.Transacao().begin())
            {
                try
                {
                    var exportacaoDocumentoDestinoRepositorio = new DAL.Repositorio.ExportacaoDocumentoDestino(tran);
                    var exportacaoDocumentoDestinoHorarioStatusRepositorio = new DAL.Repositorio.ExportacaoDocumentoDestinoHorarioStatus(tran);
                    var arquivoBinarioRepositorio = new DAL.Repositorio.Arquivo.ArquivoBinario(tran);
                    var exportacaoArquivoRepositorio = new DAL.Repositorio.Arquivo.ExportacaoArquivo(tran);
                    var exportacaoArquivoParametroRepositorio = new DAL.Repositorio.Arquivo.ExportacaoArquivoParametro(tran);
                    var exportacaoArquivoArquivoBinarioRepositorio = new DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario(tran);

                    // The destination comes from the status row, so each row of a regeneration
                    // group is sent through its own destination.
                    var exportacaoDocumentoDestino = exportacaoDocumentoDestinoRepositorio.get(exportacaoDocumentoDestinoHorarioStatus.idExportacaoDocumentoDestino_id);

                    ArquivoBinario arquivoBinario = null;
                    // A binary id already present on the result, such as one set by an earlier row
                    // of the same group, is loaded and reused instead of storing the content
                    // again.
                    if (arquivoExportacao.idArquivoBinario.HasValue)
                    {
                        arquivoBinario = arquivoBinarioRepositorio.get(arquivoExportacao.idArquivoBinario);
                    }

                    var listaExportacaoArquivoParametros = new List<ExportacaoArquivoParametro>();

                    var exportacaoArquivo =
                        new Model.Arquivo.ExportacaoArquivo();
                    exportacaoArquivo.usuarioInclusao = exportacaoDocumento.usuarioInclusao;
                    exportacaoArquivo.grupo = exportacaoDocumento.grupo;
                    exportacaoArquivo.empresa = exportacaoDocumento.empresa;
                    exportacaoArquivo.filial = exportacaoDocumento.filial;
                    exportacaoArquivo.unidade = exportacaoDocumento.unidade;
                    exportacaoArquivo.bloqueado = 2;
                    exportacaoArquivo.envioArquivoOk = 2;
                    // Set here in the regeneration path only; in the web-service case the value
                    // from the destination, passed to ExportacaoArquivoWebService below, may
                    // replace it.
                    exportacaoArquivo.wsTipoClient = 3;

                    //atualizando infomações para a regeração
                    exportacaoDocumentoDestinoHorarioStatus = exportacaoDocumentoDestinoHorarioStatusRepositorio.get(exportacaoDocumentoDestinoHorarioStatus.key());
                    // The lot fields are overwritten only when regeneration returned a lot id;
                    // otherwise the row keeps the lot values it already had.
                    if (arquivoExportacao.idLoteExportacaoEDI.HasValue)
                    {
                        exportacaoDocumentoDestinoHorarioStatus.grupoLoteExportacaoEDI = arquivoExportacao.grupoLoteExportacaoEDI;
                        exportacaoDocumentoDestinoHorarioStatus.empresaLoteExportacaoEDI = arquivoExportacao.empresaLoteExportacaoEDI;
                        exportacaoDocumentoDestinoHorarioStatus.idLoteExportacaoEDI = arquivoExportacao.idLoteExportacaoEDI;
                    }

                    if (!arquivoExportacao.erro && !arquivoExportacao.arquivoVazio)
                    {
                        // Same temporary-file round trip and naming as GravaArquivoExportacao,
                        // creating a new binary only when none was reused above.
                        if (arquivoBinario == null)
                        {
                            var nomeArquivo = Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo) +
                                              Guid.NewGuid() + Path.GetExtension(arquivoExportacao.nomeArquivo);
                            var pathArquivo =
                                Path.Combine(
                                    AppDomain.CurrentDomain.BaseDirectory.ToString(), "arquivosgerados",
                                    nomeArquivo);

                            Util.Arquivo.gravarArquivo(pathArquivo, arquivoExportacao.arquivo);
                            var exportacaoBinary = Util.Arquivo.FileToByteArray(pathArquivo);

                            arquivoBinario = new ArquivoBinario();
                            arquivoBinario.id = (long)arquivoBinarioRepositorio.sequence();
                            arquivoBinario.grupo = exportacaoDocumento.grupo;
                            arquivoBinario.empresa = exportacaoDocumento.empresa;
                            arquivoBinario.filial = exportacaoDocumento.filial;
                            arquivoBinario.unidade = exportacaoDocumento.unidade;
                            arquivoBinario.nomeArquivo = Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo);
                            arquivoBinario.extensao = Path.GetExtension(arquivoExportacao.nomeArquivo).Replace(".", string.Empty);
                            arquivoBinario.conteudoArquivo = exportacaoBinary;
                            arquivoBinario.tamanho = exportacaoBinary.Length;
                            arquivoBinario.tipoArquivo_id = 7;
                            arquivoBinario.idconfiguracaoarmazenamento = 1;
                            arquivoBinario = arquivoBinarioRepositorio.inserir(arquivoBinario);
                            // Written back into the shared result so the next status row of the
                            // same group finds the binary through the check above.
                            arquivoExportacao.idArquivoBinario = arquivoBinario.id;

                            Util.Arquivo.excluirArquivo(pathArquivo);
                        }
                        exportacaoArquivo.descricao = exportacaoDocumento.descricao;
                        if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.Email)
                        {
                            var emailTexto = exportacaoDocumentoDestino.emailTexto;
                            var emailAssunto = exportacaoDocumentoDestino.emailAssunto;
                            // Names in subject and body are worked out with the slot's original
                            // execution time from the status row, not with the regeneration time.
                            emailAssunto = exportacao.trataNomeArquivo(exportacaoDocumento, emailAssunto, exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucao);
                            emailAssunto = Regex.Replace(emailAssunto, "{NOMEARQUIVO}",
                                Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo),
                                RegexOptions.IgnoreCase);
                            emailTexto = exportacao.trataNomeArquivo(exportacaoDocumento, emailTexto, exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucao);
                            emailTexto = Regex.Replace(emailTexto, "{NOMEARQUIVO}",
                                Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo),
                                RegexOptions.IgnoreCase);

                            // Unlike the first run, {URL} here takes the plain link from the
                            // result, with no encryption request.
                            if (exportacaoDocumentoDestino.emailModoEnvioAnexo == ModoEnvioAnexo.Link &&
                                exportacaoDocumento.tipoExportacao == 2)
                                emailTexto = Regex.Replace(emailTexto, "{URL}", arquivoExportacao.LinkArquivo,
                                    RegexOptions.IgnoreCase);

                            exportacaoArquivo.ExportacaoArquivoEmail(exportacaoDocumentoDestino.emailDestinatario,
                                exportacaoDocumentoDestino.emailRetorno, emailAssunto, emailTexto, 2, null, null,
                                2);
                        }
                        else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.Diretorio)
                        {
                            exportacaoArquivo.ExportacaoArquivoDiretorio(exportacaoDocumentoDestino.diretorioDestino);
                        }
                        else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.FTP)
                        {
                            exportacaoArquivo.ExportacaoArquivoFTP(exportacaoDocumentoDestino.ftpServidor,
                                exportacaoDocumentoDestino.ftpCaminhoPasta, exportacaoDocumentoDestino.ftpPorta,
                                exportacaoDocumentoDestino.ftpTipoConexao, exportacaoDocumentoDestino.ftpUsuario,
                                exportacaoDocumentoDestino.ftpSenha);
                        }
                        else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.SFTP)
                        {
                            exportacaoArquivo.ExportacaoArquivoSFTP(exportacaoDocumentoDestino.ftpServidor,
                                exportacaoDocumentoDestino.ftpCaminhoPasta, exportacaoDocumentoDestino.ftpPorta,
                                exportacaoDocumentoDestino.ftpTipoConexao, exportacaoDocumentoDestino.ftpUsuario,
                                exportacaoDocumentoDestino.ftpSenha);
                        }
                        else if (exportacaoDocumentoDestino.tipo == Model.TipoExportacao.WebService)
                        {
                            //Trata os parametros
                            listaExportacaoArquivoParametros = exportacao.trataParametroDestino(exportacaoDocumento, exportacaoDocumentoDestino, arquivoExportacao, Path.GetFileNameWithoutExtension(arquivoExportacao.nomeArquivo), exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucao);
                            exportacaoArquivo.ExportacaoArquivoWebService(exportacaoDocumentoDestino.wsUrlEnvio,
                                exportacaoDocumentoDestino.wsResourseEnvio, exportacaoDocumentoDestino.wsUsuario,
                                exportacaoDocumentoDestino.wsSenha, exportacaoDocumentoDestino.wsidArquivoBinarioCertificado,
                                exportacaoDocumentoDestino.wsSenhaCertificado, exportacaoDocumentoDestino.wsCodigoIdentificadorCertificado,
                                (int)exportacaoDocumentoDestino.wsMetodoEnvio, (int)exportacaoDocumentoDestino.wsTipoConteudo,
                                (int)exportacaoDocumentoDestino.wsTipoConteudoRetorno, exportacaoDocumentoDestino.wsTipoClient);
                        }
                        // Inserted before its parameters and binary link, which both need the new
                        // id.
                        exportacaoArquivo = exportacaoArquivoRepositorio.inserir(exportacaoArquivo);

                        foreach (var exportacaoArquivoParametro in listaExportacaoArquivoParametros)
                        {
                            exportacaoArquivoParametro.idExportacaoArquivo_Id = exportacaoArquivo.id;
                            exportacaoArquivoParametroRepositorio.inserir(exportacaoArquivoParametro);
                        }

                        var exportacaoArquivoArquivoBinario = new Model.Arquivo.ExportacaoArquivoArquivoBinario();
                        exportacaoArquivoArquivoBinario.idExportacaoArquivo = exportacaoArquivo.id;
                        exportacaoArquivoArquivoBinario.idArquivoBinario = arquivoBinario.id;
                        exportacaoArquivoArquivoBinario = exportacaoArquivoArquivoBinarioRepositorio.inserir(exportacaoArquivoArquivoBinario);

                        // On success the row is repointed to the new export record and takes the
                        // new file name, report ids and link, with the regeneration time and a
                        // fixed message.
                        exportacaoDocumentoDestinoHorarioStatus.idExportacaoArquivo_id = exportacaoArquivo.id;
                        exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo = SituacaoArquivoExportacao.Arquivo_gerado_com_sucesso;
                        exportacaoDocumentoDestinoHorarioStatus.dtHoraExecucaoRegeracao = DateTime.Now;
                        exportacaoDocumentoDestinoHorarioStatus.nomeArquivo = arquivoExportacao.nomeArquivo;
                        exportacaoDocumentoDestinoHorarioStatus.idRelatorio = arquivoExportacao.idRelatorio;
                        exportacaoDocumentoDestinoHorarioStatus.idRelatorioUpload = arquivoExportacao.idRelatorioUpload;
                        exportacaoDocumentoDestinoHorarioStatus.urlLatromi = arquivoExportacao.LinkArquivo;
                        exportacaoDocumentoDestinoHorarioStatus.mensagemErro = "Documento Regerado";
                        exportacaoDocumentoDestinoHorarioStatus.visualizado = 1;

                    }
                    else if (arquivoExportacao.arquivoVazio)
                    {
                        // An empty regenerated file leaves the previous export record link in
                        // place and records only the situation and a fixed message.
                        exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo =
                            SituacaoArquivoExportacao.Arquivo_vazio;
                        exportacaoDocumentoDestinoHorarioStatus.mensagemErro = "Arquivo vazio";
                        exportacaoDocumentoDestinoHorarioStatus.visualizado = 1;
                    }
                    else if (arquivoExportacao.erro)
                    {
                        // The error message from regeneration replaces any earlier message on the
                        // row.
                        exportacaoDocumentoDestinoHorarioStatus.situacaoArquivo = SituacaoArquivoExportacao.Arquivo_gerado_com_erro;
                        exportacaoDocumentoDestinoHorarioStatus.visualizado = 2;
                        exportacaoDocumentoDestinoHorarioStatus.mensagemErro = arquivoExportacao.erroImportacao;
                    }

                    // Set for every outcome, including errors, unlike the first run, where an
                    // error sets regerar to 1.
                    exportacaoDocumentoDestinoHorarioStatus.regerar = 2;
                    exportacaoDocumentoDestinoHorarioStatus.dtAlt = DateTime.Now;

                    // The row re-read at the start of the transaction is written back with all
                    // changes, then the commit makes them visible; on an exception the rollback
                    // also undoes the binary and export record inserts.
                    exportacaoDocumentoDestinoHorarioStatusRepositorio.update(exportacaoDocumentoDestinoHorarioStatus);
                    tran.commit();
                }
                catch (Exception e)
                {
                    tran.rollback();
                    Logger.Logger.error(ToString(), e);
                }
            }
        }
    }
}
