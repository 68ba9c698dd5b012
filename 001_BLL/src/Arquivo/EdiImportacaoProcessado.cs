/*
 * Records the outcome of EDI import runs. Besides small insert and lookup helpers,
 * gravaRetornoProcessamento does four things in one transaction: it writes a processed-file
 * record, optionally stores the source file as a binary record, moves the schedule's last
 * generation date forward, and links generated documents. The transaction is committed at the end
 * or rolled back when any step throws. Exceptions there are logged and not rethrown, so the caller
 * receives no failure signal.
 */
namespace BLL.Arquivo {
    using DAL;
    using DAL.Repositorio.Arquivo;
    using Logger;
    using Model.Arquivo;
    using Model.Enums;
    using Model.Base;
    using System;
    using System.IO;
    using Model.EdiImportacao;
    using DAL.Repositorio.Base;
    using Model;
    using Repositorio = DAL.Repositorio;

    public class EdiImportacaoProcessado {
        public void inserir(Model.Arquivo.EdiImportacaoProcessado processado) {
            Repositorio.Arquivo.EdiImportacaoProcessado repo = new Repositorio.Arquivo.EdiImportacaoProcessado();
            repo.inserir(processado);

        }
        
        /// <summary>
        /// Returns the repository's boolean result for the given keys and file name. This overload
        /// takes the organisational keys separately; the next one takes the import record.
        /// </summary>
        public bool buscaArquivoNome(int grupo,int empresa,int filial,int unidade,string cnpjCpfCodigo, string nomeArquivo) {
            Repositorio.Arquivo.EdiImportacaoProcessado repo = new Repositorio.Arquivo.EdiImportacaoProcessado();
            return repo.buscaPorNome(grupo, empresa, filial, unidade, cnpjCpfCodigo, nomeArquivo);
        }

        public bool buscaArquivoNome(Model.Arquivo.EdiImportacao ediImportacao, string nomeArquivo) {
            Repositorio.Arquivo.EdiImportacaoProcessado repo = new Repositorio.Arquivo.EdiImportacaoProcessado();
            return repo.buscaPorNome(ediImportacao, nomeArquivo);
        }

        /// <summary>
        /// When the repository has no last execution for the schedule, the current time is returned
        /// instead. The caller therefore cannot tell a missing history from a run that just
        /// happened.
        /// </summary>
        public DateTime buscaUltimaExecuxao(long idHorario) {

            Repositorio.Arquivo.EdiImportacaoProcessado repositorio = new Repositorio.Arquivo.EdiImportacaoProcessado();
            DateTime? dt = repositorio.buscaUltimaExecuxao(idHorario);

            if (dt == null) {
                return DateTime.Now;
            }

            return (DateTime)dt;
        }

        /// <summary>
        /// All repositories below share the transaction opened here, so the processed record, the
        /// binary file, the schedule update and the document links are saved together or not at
        /// all.
        /// </summary>
        public void gravaRetornoProcessamento(long idProgramacao, long idProgramacaoHorario, RetornoProcessamentoArquivo retorno, FileInfo fileInfo) {

            using (ITransacao transacao = new Transacao().begin()) {
                try {
                    //Repositorios
                    var repositorioArquivoBinario = new Repositorio.Arquivo.ArquivoBinario(transacao);
                    var repositorioEdiImportacaoProcessamento = new Repositorio.Arquivo.EdiImportacaoProcessado(transacao);
                    var repositorioEdiImportacaoHorario = new Repositorio.Arquivo.EdiImportacaoHorario(transacao);

                    //Busca informações do horario e da importação
                    var ediImportacao = new Repositorio.Arquivo.EdiImportacao(transacao).get(idProgramacao);
                    var ediImportacaoHorario = repositorioEdiImportacaoHorario.get(idProgramacaoHorario);

                    //Em caso de erro o arquivo é armazenado
                    Model.Arquivo.EdiImportacaoProcessado filedImportacaoProcessado = new Model.Arquivo.EdiImportacaoProcessado();

                    filedImportacaoProcessado = new Model.Arquivo.EdiImportacaoProcessado();
                    // Each organisational key comes from the result when it has a value and falls
                    // back to the import's own value otherwise. For example, a result with grupo 5
                    // and empresa null yields grupo 5 and the import's empresa.
                    filedImportacaoProcessado.grupo = !retorno.grupo.HasValue ? ediImportacao.grupo : retorno.grupo;
                    filedImportacaoProcessado.empresa = !retorno.empresa.HasValue ? ediImportacao.empresa : retorno.empresa;
                    filedImportacaoProcessado.filial = !retorno.filial.HasValue ? ediImportacao.filial : retorno.filial;
                    filedImportacaoProcessado.unidade = !retorno.unidade.HasValue ? ediImportacao.unidade : retorno.unidade;
                    filedImportacaoProcessado.usuarioImportacao = ediImportacao.usuarioInclusao;
                    filedImportacaoProcessado.cnpjCpfCodigo = ediImportacao.cnpjCpfCodigo;
                    filedImportacaoProcessado.idEdiImportacao = ediImportacao.id;
                    filedImportacaoProcessado.idEdiImportacaoHorario = ediImportacaoHorario.id;
                    filedImportacaoProcessado.dtImportacao = DateTime.Now;
                    filedImportacaoProcessado.dtinc = DateTime.Now;
                    filedImportacaoProcessado.ediTipo = ediImportacao.codigoEdi;
                    filedImportacaoProcessado.excluido = 2;
                    filedImportacaoProcessado.identificadorArquivo = retorno.identificadorIntercambio;
                    filedImportacaoProcessado.situacao = retorno.situacaoArquivo;
                    filedImportacaoProcessado.erroImportacao = retorno.erroImportacao;
                    // Default name kept when no file is given. When fileInfo is not null, it is
                    // replaced with the file's name below.
                    filedImportacaoProcessado.nomeArquivo = "Função de Importação";

                    // Without a file, no binary id is set on the processed record and the
                    // identifier stays as the result gave it.
                    if (fileInfo != null) {
                        // A new binary record is created only when the result carries no binary id
                        // and the status is neither rejected nor not processed. Otherwise the
                        // result's own id, which may be null, is linked.
                        if (!retorno.idArquivoBinario.HasValue && retorno.situacaoArquivo != SituacaoArquivo.IMPORTACAO_REJEITADA && retorno.situacaoArquivo != SituacaoArquivo.NAO_PROCESSADO) {
                            Model.Arquivo.ArquivoBinario arquivoBinario = new Model.Arquivo.ArquivoBinario();
                            arquivoBinario.grupo = !retorno.grupo.HasValue ? ediImportacao.grupo : retorno.grupo;
                            arquivoBinario.empresa = !retorno.empresa.HasValue ? ediImportacao.empresa : retorno.empresa;
                            arquivoBinario.filial = !retorno.filial.HasValue ? ediImportacao.filial : retorno.filial;
                            arquivoBinario.unidade = !retorno.unidade.HasValue ? ediImportacao.unidade : retorno.unidade;
                            arquivoBinario.dtinc = DateTime.Now;
                            arquivoBinario.nomeArquivo = fileInfo.Name;
                            arquivoBinario.tipoArquivo_id = 4;
                            // The whole file is read into memory and stored in the row. A read
                            // failure throws and rolls back everything done so far.
                            arquivoBinario.conteudoArquivo = File.ReadAllBytes(fileInfo.FullName);
                            arquivoBinario.extensao = fileInfo.Extension;
                            arquivoBinario.tamanho = fileInfo.Length;
                            arquivoBinario.idconfiguracaoarmazenamento = 1;
                            // The id is drawn from the sequence before insert so it can be set on
                            // the processed record afterwards.
                            arquivoBinario.id = repositorioArquivoBinario.sequence();
                            repositorioArquivoBinario.insert(arquivoBinario);


                            filedImportacaoProcessado.idArquivoBinario_id = arquivoBinario.id;
                        } else {
                            filedImportacaoProcessado.idArquivoBinario_id = retorno.idArquivoBinario;
                        }

                        //Em caso de erro atribui o nome original do arquivo
                        filedImportacaoProcessado.nomeArquivo = fileInfo.Name;
                        // The result's identifier is kept when present. A null or empty one falls
                        // back to the file name.
                        filedImportacaoProcessado.identificadorArquivo = string.IsNullOrEmpty(filedImportacaoProcessado.identificadorArquivo) ? fileInfo.Name : filedImportacaoProcessado.identificadorArquivo;
                    }

                    //Grava informações do que foi processado com base nos documentos gerados
                    repositorioEdiImportacaoProcessamento.inserir(filedImportacaoProcessado);

                    //Grava Horario que está sendo processado
                    ediImportacaoHorario.dtUltimaGeracao = retorno.dtImportacao;
                    // The schedule's last generation date comes from the result's import date, not
                    // the current time. It is updated for every status, including rejected ones.
                    repositorioEdiImportacaoHorario.update(ediImportacaoHorario);

                    //Salva vinculo com o arquivo que foi tratado se processado algum documento
                    if (retorno.situacaoArquivo == SituacaoArquivo.NAO_PROCESSADO || retorno.situacaoArquivo == SituacaoArquivo.PROCESSADO) {
                        // Document links are written only for the processed and not processed
                        // states. They reference the processed record inserted just above.
                        new Repositorio.Arquivo.EdiImportacaoProcessadoDocumento(transacao).inserirLista(retorno.documento, filedImportacaoProcessado);
                    }
                    
                    transacao.commit();
                } catch (Exception ex) {
                    // Rollback undoes every insert and update made through the shared transaction.
                    // The exception is then logged and swallowed.
                    transacao.rollback();
                    Logger.error(base.ToString(),ex);
                }
            }
        }
    }
}
