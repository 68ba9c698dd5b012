/*
 * Imports a delivery proof file for a freight document and stores the file as a binary record.
 * importa reads an access key from the first 44 characters of the file name. When no document
 * matches, it splits the name on underscores to get an occurrence type, an optional receipt value,
 * a date and a second key, and writes one occurrence per invoice of the document found that way.
 * After a size check against a service parameter, gravaArquivoBinario stores the file and the
 * document's digital proof date is updated. The work runs in one transaction that is rolled back
 * on any exception, and the outcome is reported in the returned object.
 */
using Model.EdiImportacao;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Util;
using Model.Enums;

namespace BLL.PelvivioImportacao
{
    /// <summary>
    /// Holds no state, so each call to importa is independent and opens its own transaction.
    /// </summary>
    public class Comprovante
    {
        /// <summary>
        /// Importa o comprovante de entrega do cliente
        /// </summary>
        public Model.EdiImportacao.RetornoProcessamentoArquivo importa(int grupo, int empresa, int filial, int unidade, string cnpjCpfCodigo, long? idImportacaoEdi, int usuario, int tipoimportacao, FileInfo file)
        {
            // Every exit path fills this one object, whether through an error message, the file
            // details or the caught exception, and it is always returned at the end.
            RetornoProcessamentoArquivo retornoProcessamentoArquivo = new RetornoProcessamentoArquivo();
            // The repositories and occurrence writes below use this transaction, so the early
            // exits and the catch decide together what is kept.
            using (DAL.ITransacao banco = new DAL.Transacao().begin())
            {
                try
                {
                    //busca chave acesso no nome do arquivo
                    if (Path.GetFileNameWithoutExtension(file.Name).Length < 44)
                    {
                        retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.ERROR;
                        retornoProcessamentoArquivo.erroImportacao = "Não do nome do arquivo não possui 44 caracteres.".ToString() + Environment.NewLine + "Verificar se o nome do arquivo possui a chave de acesso no início do nome, com 44 caracteres";
                    }
                    else
                    {
                        // The name is at least 44 characters here, so Substring cannot throw, and
                        // any extra characters after the key are ignored.
                        string chaveAcessoArquivo = Path.GetFileNameWithoutExtension(file.Name).Substring(0, 44);
                        //busca documento pela chave acesso
                        DAL.Repositorio.Conhecimento repoConhecimento = new DAL.Repositorio.Conhecimento(banco);
                        Model.Conhecimento doc = repoConhecimento.buscarPorChave(chaveAcessoArquivo);
      
                        // The fallback handles names such as "type_ddMMyyyy_key" (3 parts) or
                        // "type_receipt_ddMMyyyy_key" (4 parts). Any other part count leaves
                        // chaveOcorrencia empty, so doc stays null and the not-found error
                        // follows.
                        if (doc == null)
                        {
                            string tipoOcorrencia = "";
                            int? datarecebimento = null;
                            string dataOcorrencia = "";
                            string chaveOcorrencia = "";

                            // Extensions are dropped before splitting. For example, "1_05032024_"
                            // plus a 44-character key plus ".pdf" gives 3 parts.
                            string[] nomearquivo = Path.GetFileNameWithoutExtension(file.Name).Split('_');
                            // The first part is parsed later with int.Parse, only when a document
                            // and at least one invoice are found.
                            tipoOcorrencia = nomearquivo[0];

                            switch (nomearquivo.Count())
                            {
                                case 3:
                                    // The date part is rebuilt as dd/MM/yyyy for DateTime.ParseExact
                                    // below. For example, "05032024" becomes "05/03/2024". A part
                                    // shorter than 8 characters, or a key part shorter than 44,
                                    // makes Substring throw, and the catch rolls back the
                                    // transaction.
                                    dataOcorrencia = nomearquivo[1].Substring(0, 2) + "/" + nomearquivo[1].Substring(2, 2) + "/" + nomearquivo[1].Substring(4, 4);
                                    chaveOcorrencia = nomearquivo[2].Substring(0, 44);
                                    break;
                                case 4:
                                    // A non-numeric receipt part throws here, and the catch rolls
                                    // back the whole import.
                                    datarecebimento = int.Parse(nomearquivo[1]);
                                    dataOcorrencia = nomearquivo[2].Substring(0, 2) + "/" + nomearquivo[2].Substring(2, 2) + "/" + nomearquivo[2].Substring(4, 4);
                                    chaveOcorrencia = nomearquivo[3].Substring(0, 44);
                                    break;
                            }

                            // Substring(0, 44) either yields exactly 44 characters or throws, so
                            // this check holds only when the part count was 3 or 4.
                            if (chaveOcorrencia.Length == 44)
                            {
                                doc = repoConhecimento.buscarPorChave(chaveOcorrencia);
                                DAL.Repositorio.conhecimento_notafiscal repoNotas = new DAL.Repositorio.conhecimento_notafiscal(banco);
                                if (doc != null)
                                {
                                    // One occurrence is written for each invoice linked to the
                                    // document. A document with no invoices writes none but still
                                    // continues to the file storage below.
                                    foreach (Model.Conhecimento_notafiscal nota in repoNotas.BuscaNotaPkConhecimento(doc.Grupo, doc.Empresa, doc.Filial, doc.Unidade, doc.DiferenciadorNumeroSequencia, doc.Serie, doc.NumeroSequencia))
                                    {
                                        // The invoice series is passed as a small JSON payload
                                        // built by string concatenation.
                                        string dadosOcorrencia = "{\"serienotafiscalocorreauto\" : \"" + nota.SerieNotaFiscal + "\"}";

                                        ImportacaoEdi importacaoEdi = new ImportacaoEdi();
                                        // int.Parse of the type and DateTime.ParseExact of the date
                                        // throw on malformed names. That exception undoes every
                                        // occurrence already written in this transaction.
                                        importacaoEdi.GravarOcorrencia(doc.Grupo, doc.Empresa, doc.Filial, doc.Unidade, doc.DiferenciadorNumeroSequencia, doc.Serie, doc.NumeroSequencia,
                                              nota.NumeroNotaFiscal, filial, unidade, null, 6, doc.cnpjCpfCodigoPagadorFrete, int.Parse(tipoOcorrencia), null, datarecebimento, null, null, null, DateTime.ParseExact(dataOcorrencia, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                              null, null, filial, unidade, null, 1, null, null, DateTime.Now, dadosOcorrencia,1,2);

                                    }
                                }
                            }
                        }

                        // Reached with null when neither the leading key nor the fallback key
                        // matched a document.
                        if (doc == null)
                        {
                            retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.ERROR;
                            retornoProcessamentoArquivo.erroImportacao = "Não foi encontrado o documento com a chave de acesso informada no nome do arquivo.".ToString() + Environment.NewLine + "Verificar se o nome do arquivo possui a chave de acesso no início do nome, com 44 caracteres";
                        }
                        else
                        {
                            //valida tamanho do arquivo conforme parâmetro de serviço
                            Model.Manutencao.GerenciamentoServico_Parametro tamanhoParam = new BLL.Manutencao.GerenciamentoServico_Parametro().buscaParametro(25, "TamanhoArquivoComprovante");
                            // The limit is in kilobytes and defaults to 1000 when the parameter is
                            // missing or empty. A non-numeric value makes long.Parse throw, which
                            // rolls back the import.
                            long tamanho = 1000;
                            if (tamanhoParam != null && !string.IsNullOrEmpty(tamanhoParam.valorparametro))
                            {
                                tamanho = long.Parse(tamanhoParam.valorparametro);
                            }

                            // Integer division truncates. For example, 1,024,999 bytes gives 1000,
                            // which is accepted, while 1,048,576 bytes gives 1024, which is
                            // rejected. Occurrences written by the fallback are still committed
                            // when this check fails.
                            if (((file.Length / 1024) > tamanho))
                            {
                                retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.ERROR;
                                retornoProcessamentoArquivo.erroImportacao = "Tamanho do arquivo informado maior do que o permitido.".ToString() + Environment.NewLine + "Verificar parâmetro do serviço \"TamanhoArquivoComprovante\", caso seja necessário alterar";
                            }
                            else
                            {
                                //salva arquivo digitalizado
                                long? arquivoDigitalizado = gravaArquivoBinario(file, doc.Grupo.Value, doc.Empresa.Value, doc.Filial.Value, doc.Unidade.Value, doc.DiferenciadorNumeroSequencia.Value, doc.Serie.Value, doc.NumeroSequencia.Value, (int)doc.TipoDocumento.Value);
                                // A null id means gravaArquivoBinario caught and logged its own
                                // error. The import still fills the result below and commits, with
                                // idArquivoBinario left null.
                                if (!arquivoDigitalizado.HasValue)
                                {
                                    retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.ERROR;
                                    retornoProcessamentoArquivo.erroImportacao = "Ocorreu um erro ao salvar o comprovante no arquivo binário.";
                                }

                                // A status still at SUCCESS becomes WARNIGS, while an ERROR set
                                // just above is kept.
                                if (retornoProcessamentoArquivo.situacaoArquivo == SituacaoArquivo.SUCCESS)
                                {
                                    retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.WARNIGS;
                                }
                                BLL.Arquivo.ArquivoBinario arquivo = new BLL.Arquivo.ArquivoBinario();
                                // The proof date is stamped only when the file was stored. This
                                // needs codigoUsuario and TipoDocumento to have values. A null in
                                // either throws InvalidOperationException, and the catch rolls
                                // back the import.
                                if (arquivoDigitalizado.HasValue)
                                {
                                    arquivo.AtualizaDtComprovanteDigital(doc.codigoUsuario.Value, (int)doc.TipoDocumento.Value, doc.Grupo.Value, doc.Empresa.Value, doc.Filial.Value, doc.Unidade.Value, doc.DiferenciadorNumeroSequencia.Value, doc.Serie.Value, doc.NumeroSequencia.Value);
                                }

                                retornoProcessamentoArquivo.grupo = doc.Grupo;
                                retornoProcessamentoArquivo.empresa = doc.Empresa;
                                retornoProcessamentoArquivo.filial = doc.Filial;
                                retornoProcessamentoArquivo.unidade = doc.Unidade;
                                // The original file name, including its extension, identifies the
                                // interchange in the result.
                                retornoProcessamentoArquivo.identificadorIntercambio = file.Name;
                                retornoProcessamentoArquivo.documento.Add(doc);
                                retornoProcessamentoArquivo.idArquivoBinario = arquivoDigitalizado;
                            }
                        }
                    }
                    // Commit is also reached on the name-length, not-found and size error
                    // branches, which only set messages.
                    banco.commit();
                }
                catch (Exception ex)
                {
                    banco.rollback();
                    // The exception text is turned into the user-facing message while the full
                    // exception goes to the log.
                    Logger.Logger.error(ToString(), ex);
                    retornoProcessamentoArquivo.situacaoArquivo = SituacaoArquivo.ERROR;
                    retornoProcessamentoArquivo.erroImportacao = ExcesaoTrataMensagem.trataException(ex);
                }
            }
            return retornoProcessamentoArquivo;
        }

        /// <summary>
        /// Reads the whole file into memory, builds a binary record keyed to the given document and
        /// inserts it. It returns the inserted id, or null after logging any exception. The
        /// repository here is created without the caller's transaction object.
        /// </summary>
        public long? gravaArquivoBinario(FileInfo file, int grupo, int empresa, int filial, int unidade, int diferenciadorNumero, int serie, int numeroSequencia, int tipoDocumento)
        {
            try
            {
                Model.Arquivo.ArquivoBinario arquivo = null;
                DAL.Repositorio.Arquivo.ArquivoBinario repoArquivo = new DAL.Repositorio.Arquivo.ArquivoBinario();
                byte[] conteudoArquivo = Util.Arquivo.FileToByteArray(file.FullName);
                arquivo = new Model.Arquivo.ArquivoBinario();
                // The id is taken from the sequence before the insert and is returned from the
                // object that inserir gives back.
                arquivo.id = repoArquivo.sequence();
                arquivo.dtinc = DateTime.Now;
                arquivo.grupo = grupo;
                arquivo.empresa = empresa;
                arquivo.filial = filial;
                arquivo.unidade = unidade;

                arquivo.diferenciadorNumero = diferenciadorNumero;
                arquivo.serie = serie;
                arquivo.numeroSequencia = numeroSequencia;
                arquivo.tipoDocumento = tipoDocumento;

                arquivo.nomeArquivo = Path.GetFileNameWithoutExtension(file.Name);
                // The extension is stored without its dot, for example "jpg" for "scan.jpg".
                arquivo.extensao = Path.GetExtension(file.Name).Replace(".", string.Empty);
                arquivo.conteudoArquivo = conteudoArquivo;
                arquivo.tamanho = conteudoArquivo.Length;
                try
                {
                    // The comparison is lowercased, so "PDF" and "Txt" also skip the image probe.
                    // Every other extension is opened as an image to read its dimensions.
                    if (file.Extension.Replace(".", "").ToLower() != "pdf" && file.Extension.Replace(".", "").ToLower() != "txt")
                    {
                        // The using block disposes the image right after reading its size.
                        using (var image = System.Drawing.Image.FromFile(file.FullName))
                        {
                            arquivo.altura = image.Height;
                            arquivo.largura = image.Width;
                        }
                    }
                }
                catch (Exception)
                {
                }
                arquivo.tipoArquivo_id = 105;
                arquivo.idconfiguracaoarmazenamento = 1;
                arquivo = repoArquivo.inserir(arquivo);
                return arquivo.id;
            }
            catch (Exception ex)
            {
                // Errors are logged here instead of being rethrown, so the caller's transaction is
                // not rolled back by a storage failure.
                Logger.Logger.error(ToString(), ex);
                return null;
            }
        }
    }
}
