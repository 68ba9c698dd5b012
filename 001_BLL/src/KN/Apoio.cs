/*
 * Writes the records behind the KN accounting export. AdicionarFilaExportacao stores an export
 * header and its XML files in one transaction. GravarLote creates a batch under a new sequence,
 * GravarLoteRegistro stores one document record and, for a cancellation, marks the earlier record
 * of that document, and GerarLogErro stores validation errors. GravaErroDeParaAccountCode passes a
 * CNPJ/CPF/code to the Conhecimento repository and never throws. Only AdicionarFilaExportacao uses
 * a transaction; the other methods write through repositories created for each call.
 */
namespace BLL.KN
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DAL;
    using DAL.Repositorio;
    using DAL.Repositorio.Arquivo;
    using Logger;
    using Model;
    using Model.Arquivo;
    using Model.Enums;
    using Model.Exportacao.AconKN;
    using Model.FuncaoSchema.Saida;
    using Util;

    /// <summary>
    /// Business operations for the VELDEDEX accounting export: queues XML files for delivery and
    /// records EDI batches, their records, cancellations and error logs.
    /// </summary>
    public class Apoio
    {
        /// <summary>
        /// Creates one export header and one binary row per XML in a single transaction, so either
        /// the whole queue entry is stored or none of it is.
        /// </summary>
        public void AdicionarFilaExportacao(
            int pGrupo,
            int pEmpresa,
            int pFilial,
            int pUnidade,
            string pServidorFtp,
            int pPortaFtp,
            string pCaminhoPastaFtp,
            string pUsuarioFtp,
            string pSenhaFtp,
            IEnumerable<DadosXmlExportacao> pDadosXmlExportacaos,
            string pTipoLeiaute,
            bool pEhFtp)
        {
            // The using block disposes the transaction once the method leaves it, whether it
            // committed or rolled back.
            using (ITransacao transacao = new Transacao().begin())
            {
                try
                {
                    var exportacaoArquivoRepositorio = new DAL.Repositorio.Arquivo.ExportacaoArquivo(transacao);
                    var arquivoBinarioRepositorio = new DAL.Repositorio.Arquivo.ArquivoBinario(transacao);
                    var exportacaoArquivoArquivoBinarioRepositorio = new DAL.Repositorio.Arquivo.ExportacaoArquivoArquivoBinario(transacao);

                    // New entries start as Pendente with fixed values for usuarioInclusao,
                    // bloqueado and envioArquivoOk, and the description ends with the layout type
                    // followed by a period.
                    var exportacaoArquivoModel = new Model.Arquivo.ExportacaoArquivo
                    {
                        usuarioInclusao = 1,
                        grupo = pGrupo,
                        empresa = pEmpresa,
                        filial = pFilial,
                        unidade = pUnidade,
                        bloqueado = 2,
                        envioArquivoOk = 2,
                        situacao = Model.Enums.SituacaoExportacaoArquivo.Pendente,
                        descricao = "Exportação acon KN " + pTipoLeiaute + ".",
                    };

                    // pEhFtp selects plain FTP and false selects SFTP; both get the same server,
                    // folder, port converted to text, user and password, tagged with the KN system
                    // value.
                    if (pEhFtp)
                    {
                        exportacaoArquivoModel.ExportacaoArquivoFTP(
                            pServidorFtp,
                            pCaminhoPastaFtp,
                            pPortaFtp.ToString(),
                            (int)Model.Enums.SistemaUsuarioExportacao.KN,
                            pUsuarioFtp,
                            pSenhaFtp);
                    }
                    else
                    {
                        exportacaoArquivoModel.ExportacaoArquivoSFTP(
                            pServidorFtp,
                            pCaminhoPastaFtp,
                            pPortaFtp.ToString(),
                            (int)Model.Enums.SistemaUsuarioExportacao.KN,
                            pUsuarioFtp,
                            pSenhaFtp);
                    }

                    // The inserted model is taken back from the repository so its id can link
                    // every binary row inserted below.
                    exportacaoArquivoModel = exportacaoArquivoRepositorio.inserir(exportacaoArquivoModel);

                    // With null data only the header is stored and committed.
                    if (pDadosXmlExportacaos != null)
                    {
                        // Inserir aqui o binario
                        foreach (var dadosXmlExportacao in pDadosXmlExportacaos)
                        {
                            // The whole XML document text is turned into bytes, and tamanho below
                            // records that byte count.
                            var binario = Util.Arquivo.generateByteFromString(dadosXmlExportacao.Xml.OuterXml);
                            // The file name is split, e.g. "lote.xml" gives extensao "xml" and
                            // nomeArquivo "lote"; the content is kept in the database and marked
                            // as XML.
                            var arquivoBinarioModel = new Model.Arquivo.ExportacaoArquivoArquivoBinario
                            {
                                idExportacaoArquivo = exportacaoArquivoModel.id,
                                dtInc = DateTime.Now,
                                situacao = Model.Enums.SituacaoExportacaoArquivo.Pendente,
                                tipoArmazenamento = Model.Enums.TipoArmazenamento.BancoDados,
                                conteudoArquivo = binario,
                                tipoArquivo = Model.Enums.TipoArquivo.XML,
                                extensao = Path.GetExtension(dadosXmlExportacao.NomeArquivo).Replace(".", string.Empty),
                                tamanho = binario.Length,
                                nomeArquivo = Path.GetFileNameWithoutExtension(dadosXmlExportacao.NomeArquivo),
                            };
                            arquivoBinarioModel = exportacaoArquivoArquivoBinarioRepositorio.inserir(
                                arquivoBinarioModel);
                        }
                    }

                    // Commit happens only after every binary row has been inserted.
                    transacao.commit();
                }
                catch (Exception ex)
                {
                    // On any failure the rollback undoes the header and any binary rows, and a new
                    // Exception carrying the same message is thrown to the caller.
                    transacao.rollback();
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds and inserts one EDI batch row and returns it with the sequence it was stored
        /// under.
        /// </summary>
        public Model.LoteExportacaoEdi GravarLote(
            int pGrupo,
            int pEmpresa,
            int pFilial,
            int pUnidade,
            int pTipoGeracao,
            string pDiretorioFtp,
            string pNomeArquivo,
            int pUsuarioInclusao,
            bool pTemErro,
            int pSequenciaEdi)
        {
            Model.LoteExportacaoEdi edi = new Model.LoteExportacaoEdi();
            DAL.Repositorio.LoteExportacaoEdi loteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi();
            edi.sequencia = 0;
            edi.grupo = pGrupo;
            edi.empresa = pEmpresa;
            // The real sequence comes from the repository's Sequence for this group and company
            // and replaces the 0 set just above.
            edi.sequencia = (long)loteExportacaoEdi.Sequence(pGrupo, pEmpresa);
            edi.filial = pFilial;
            edi.unidade = pUnidade;
            edi.dtInc = DateTime.Now;
            edi.usuarioInclusao = pUsuarioInclusao;
            edi.nomeArquivo = pNomeArquivo;
            edi.origem = 3;
            // The generation type is mapped: 1 becomes 2 and any other value becomes 1.
            edi.tipoGeracao = pTipoGeracao == 1 ? 2 : 1;
            // situacao is 2 when the batch had errors and 1 otherwise.
            edi.situacao = pTemErro ? 2 : 1;
            // The FTP directory is kept only when pTipoGeracao is 2; for any other value it is
            // stored empty.
            edi.diretorioDestino = pTipoGeracao == 2 ? pDiretorioFtp : string.Empty;
            edi.ediExportacao = (long)pSequenciaEdi;
            
            loteExportacaoEdi.Inserir(edi);

            return edi;
        }

        /// <summary>
        /// Copies one RegistroEdi into a batch-record row, inserts it, and, when the record is a
        /// cancellation, updates the earlier record of the same document.
        /// </summary>
        public void GravarLoteRegistro(int pGrupo, int pEmpresa, int pFilial, int pUnidade, RegistroEdi pRegistroEdi)
        {
            DAL.Repositorio.LoteExportacaoEdiRegistro loteExportacaoEdiRegistro = new DAL.Repositorio.LoteExportacaoEdiRegistro();
            Model.LoteExportacaoEdiRegistro registro = new Model.LoteExportacaoEdiRegistro();
            registro.Grupo = pGrupo;
            registro.Empresa = pEmpresa;
            // Sequencia, SequenciaRegistro and CancelamentoEnviado are read with .Value, so each
            // must have a value or an InvalidOperationException is thrown before anything is
            // inserted.
            registro.Sequencia = pRegistroEdi.Sequencia.Value;
            registro.SequenciaRegistro = pRegistroEdi.SequenciaRegistro.Value;
            registro.GrupoDocumento = pRegistroEdi.GrupoDocumento;
            registro.EmpresaDocumento = pRegistroEdi.EmpresaDocumento;
            registro.FilialDocumento = pRegistroEdi.FilialDocumento;
            registro.UnidadeDocumento = pRegistroEdi.UnidadeDocumento;
            registro.DtEmissaoDocumento = pRegistroEdi.DataEmissao;
            registro.DiferenciadorNumeroDocumento = pRegistroEdi.DiferenciadorNumeroDocumento;
            registro.SerieDocumento = pRegistroEdi.SerieDocumento;
            registro.NumeroSequenciaDocumento = pRegistroEdi.NumeroSequenciaDocumento;
            registro.Observacao = pRegistroEdi.Observacao;
            registro.ValorReferencia = pRegistroEdi.ValorReferencia;
            registro.SituacaoEnvio = pRegistroEdi.SituacaoEnvio;
            registro.TipoDocumento = pRegistroEdi.TipoDocumento;
            registro.CancelamentoEnviado = pRegistroEdi.CancelamentoEnviado.Value;
            registro.IdTipoIntegracao = pRegistroEdi.IdTipoIntegracao;
            registro.TipoDocumento1 = pRegistroEdi.TipoDocumento1;
            registro.GrupoDocumento1 = pRegistroEdi.GrupoDocumento1;
            registro.EmpresaDocumento1 = pRegistroEdi.EmpresaDocumento1;
            registro.FilialDocumento1 = pRegistroEdi.FilialDocumento1;
            registro.UnidadeDocumento1 = pRegistroEdi.UnidadeDocumento1;
            registro.CnpjCpfCodigoEmissorDocumento1 = pRegistroEdi.CnpjCpfCodigoEmissorDocumento1;
            registro.DtEmissaoDocumento1 = pRegistroEdi.DtEmissaoDocumento1;
            registro.DiferenciadorNumeroDocumento1 = pRegistroEdi.DiferenciadorNumeroDocumento1;
            registro.SerieDocumento1 = pRegistroEdi.SerieDocumento1;
            registro.NumeroSequenciaDocumento1 = pRegistroEdi.NumeroSequenciaDocumento1;
            registro.NumeroSequenciaItemItem = pRegistroEdi.NumeroSequenciaItem1;
            registro.TipoDocumento2 = pRegistroEdi.TipoDocumento2;
            registro.GrupoDocumento2 = pRegistroEdi.GrupoDocumento2;
            registro.EmpresaDocumento2 = pRegistroEdi.EmpresaDocumento2;
            registro.FilialDocumento2 = pRegistroEdi.FilialDocumento2;
            registro.UnidadeDocumento2 = pRegistroEdi.UnidadeDocumento2;
            registro.CnpjCpfCodigoEmissorDocumento2 = pRegistroEdi.CnpjCpfCodigoEmissorDocumento2;
            registro.DtEmissaoDocumento2 = pRegistroEdi.DtEmissaoDocumento2;
            registro.DiferenciadorNumeroDocumento2 = pRegistroEdi.DiferenciadorNumeroDocumento2;
            registro.SerieDocumento2 = pRegistroEdi.SerieDocumento2;
            registro.NumeroSequenciaDocumento2 = pRegistroEdi.NumeroSequenciaDocumento2;
            registro.FileLogic = pRegistroEdi.FileLogic;
            registro.AconInvoiceNumber = pRegistroEdi.AconInvoiceNumber;
            registro.AconDebtorOrCreditorCode = pRegistroEdi.AconDebtorOrCreditorCode;
            registro.CnpjCpfCodigoPagador = pRegistroEdi.CnpjCpfCodigoPagador;
            registro.ValorReferencia = pRegistroEdi.ValorReferencia;
            registro.CancelamentoEnviado = pRegistroEdi.CancelamentoEnviado.Value;
            // A null EdiExportacao stays null; any other value is converted to long.
            registro.EdiExportacao = pRegistroEdi.EdiExportacao == null ? (long?)null : (long)pRegistroEdi.EdiExportacao;
            registro.SituacaoEnvio = pRegistroEdi.SituacaoEnvio;

            loteExportacaoEdiRegistro.Inserir(registro);

            // When CancelamentoEnviado is 1, the earlier record is found by the full document key:
            // group, company, branch, unit, issue date, number differentiator, series and number,
            // each of which must have a value.
            if (pRegistroEdi.CancelamentoEnviado == 1)
            {
                Model.LoteExportacaoEdiRegistro registroCancelado = loteExportacaoEdiRegistro.SelectChaveDocumento(registro.GrupoDocumento.Value, registro.EmpresaDocumento.Value, registro.FilialDocumento.Value, registro.UnidadeDocumento.Value, registro.DtEmissaoDocumento.Value, registro.DiferenciadorNumeroDocumento.Value, registro.SerieDocumento.Value, registro.NumeroSequenciaDocumento.Value);
                // When no earlier record matches, only the new record has been written.
                if (registroCancelado != null)
                {
                    // The earlier record is flagged "C" and points back to the batch and record
                    // of this cancellation.
                    registroCancelado.SituacaoEnvio = "C";
                    registroCancelado.GrupoCancelamento = registro.Grupo;
                    registroCancelado.EmpresaCancelamento = registro.Empresa;
                    registroCancelado.SequenciaCancelamento = registro.Sequencia;
                    registroCancelado.SequenciaRegistroCancelamento = registro.SequenciaRegistro;
                    loteExportacaoEdiRegistro.Alterar(registroCancelado);
                }
            }
        }

        /// <summary>
        /// Inserts one log row per error under the given batch sequence, numbered in list order; an
        /// empty list writes nothing.
        /// </summary>
        public void GerarLogErro(int pGrupo, int pEmpresa, int pFilial, int pSequencia, List<Model.LogErro> pErros, string pDocumento, int pNumerSequenciaDocumento, string pCnpjCpf, string pMensagemComplentar = null)
        {
            DAL.Repositorio.LoteExportacaoEdiLog edi = new DAL.Repositorio.LoteExportacaoEdiLog();
            Model.LoteExportacaoEdiLog log = null;
            var count = 0;
            foreach (Model.LogErro pErro in pErros)
            {
                count++;
                log = new Model.LoteExportacaoEdiLog();
                log.Grupo = pGrupo;
                log.Empresa = pEmpresa;
                log.Sequencia = pSequencia;
                // Numbering starts at 1 on every call, e.g. three errors get SequenciaLog 1, 2 and
                // 3.
                log.SequenciaLog = count;
                log.TipoValidacao = (int)pErro.TipoLog;
                log.Descricao = pErro.Mensagem;
                // A non-empty pMensagemComplentar replaces the default text, which reads like
                // "Empresa: 1, Filial: 2, Documento: ..., Numero/Sequencia: 15, CNPJ/CPF/Codigo:
                // ...".
                log.Complemento = !string.IsNullOrEmpty(pMensagemComplentar) ? pMensagemComplentar : string.Format(
                   "Empresa: {0}, Filial: {1}, Documento: {2}, Numero/Sequencia: {3}, CNPJ/CPF/Codigo: {4}",
                   pEmpresa,
                   pFilial,
                   pDocumento,
                   pNumerSequenciaDocumento,
                   pCnpjCpf);
                // Each row is inserted as soon as it is built, one repository call per error.
                edi.Inserir(log);
            }
        }

        /// <summary>
        /// Any exception from the repository is logged and swallowed, so callers are never told the
        /// write failed.
        /// </summary>
        public void GravaErroDeParaAccountCode(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            try
            {
                // The repository is disposed after the call, even when the call throws.
                using (DAL.Repositorio.Conhecimento repositorioConhecimento = new DAL.Repositorio.Conhecimento())
                {
                    repositorioConhecimento.GravaErroDeParaAccountCode(pGrupo, pEmpresa, pCnpjCpfCodigo);
                }
            }
            catch (Exception ex)
            {
                global::Logger.Logger.error(this.ToString(), ex);
            }
        }
    }
}
