/*
 * Generates one export file for a document's scheduled run, optionally registering an EDI lot for
 * it. A transaction is opened first. When EDI generation is on and the run is not flagged as not
 * executed, a lot row with a fresh sequence is inserted. The schedule's parameters are then loaded
 * and turned into a result object, and the EDI content is produced as UTF-8 bytes in a memory
 * stream. On any exception the lot row is deleted, the transaction is rolled back and the result
 * is returned flagged as an error.
 */
using DAL;
using DAL.Repositorio;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// Export implementation that overrides gerarArquivo to produce its file through the EDI export
    /// repository.
    /// </summary>
    public class Caqueedi : Exportacao
    {
        /// <summary>
        /// The constructor is protected, so only this class or a derived type can create instances.
        /// </summary>
        protected Caqueedi() { }

        public override ArquivoExportacao gerarArquivo(Model.ExportacaoDocumento exportacaoDocumento,
                                                       Model.ExportacaoDocumentoHorario exportacaoDocumentoHorario,
                                                       String nomeArquivo,
                                                       bool ishorarioNaoExecutado,
                                                       DateTime? datahora)
        {
            ArquivoExportacao didArquivoExportacao = new ArquivoExportacao();
            Logger.Logger.debug(this.ToString(), "Inicio da Geração do Caqueedi", null);

            // -- inicia transacao
            ITransacao trans = new Transacao().begin();

            // The repository is created before the try block, so the catch block can reach it to
            // delete the lot inserted below.
            DAL.Repositorio.LoteExportacaoEdi ignrRepLoteExportacaoEdi = new DAL.Repositorio.LoteExportacaoEdi();
            Model.LoteExportacaoEdi loteExportacaoEdi = new Model.LoteExportacaoEdi();
            // Zero stands for "no lot". It stays zero when no lot is created and is then passed on
            // as the lot sequence to atribuiValorParametros.
            loteExportacaoEdi.sequencia = 0;

            // The same condition appears again in the try block and in the catch block. All three
            // must stay in step, or a lot may be created but never referenced, or deleted when it
            // was never inserted.
            if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)  // Se Gera Lote Edi
            {
                LoteExportacaoEdi loteExportacaoEdiService = new LoteExportacaoEdi();
                loteExportacaoEdi.grupo = exportacaoDocumento.grupo;
                loteExportacaoEdi.empresa = exportacaoDocumento.empresa;
                loteExportacaoEdi.sequencia = ignrRepLoteExportacaoEdi.Sequence(exportacaoDocumento.grupo, exportacaoDocumento.empresa);
                loteExportacaoEdi.filial = exportacaoDocumento.filial;
                loteExportacaoEdi.unidade = exportacaoDocumento.unidade;
                loteExportacaoEdi.dtInc = DateTime.Now;
                // A null inclusion user is stored as 0.
                loteExportacaoEdi.usuarioInclusao = exportacaoDocumento.usuarioInclusao == null ? 0 : exportacaoDocumento.usuarioInclusao.Value;
                loteExportacaoEdi.nomeArquivo = nomeArquivo;
                loteExportacaoEdi.origem = 3;     // Definido conforme tabela Values
                loteExportacaoEdi.tipoArquivo = exportacaoDocumento.tipoArquivo;    // Caqueedi
                loteExportacaoEdi.tipoGeracao = 1;     // Integracao Interna
                loteExportacaoEdi.situacao = 1; //Pendente

                // The insert happens before the try block, so a failure here is not caught by the
                // handler below.
                ignrRepLoteExportacaoEdi.Inserir(loteExportacaoEdi);
                didArquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
            }

            try
            {
                DAL.Repositorio.EdiExportacao irepEdiExportacao = new DAL.Repositorio.EdiExportacao();
                List<Model.ExportacaoDocumentoHorarioParametro> ilstPametros = new DAL.Repositorio.ExportacaoDocumentoHorarioParametro(trans).parametrosHorarios(exportacaoDocumentoHorario.id);
                // The object returned here replaces the one created at the start. Any lot id set
                // on the earlier object is therefore lost, which is why the lot fields are
                // assigned again right after.
                didArquivoExportacao = atribuiValorParametros(exportacaoDocumento, exportacaoDocumentoHorario, ilstPametros, nomeArquivo, loteExportacaoEdi.sequencia, datahora);

                // Se Gera EDI?
                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    // Guardo os dados gerados para saber quais documentos foram gerados também
                    // sera necessario para preencher o LoteExportacaoDoc
                    didArquivoExportacao.grupoLoteExportacaoEDI = exportacaoDocumento.grupo;
                    // Group and company are kept together with the sequence so the generated lot
                    // can be identified later.
                    didArquivoExportacao.empresaLoteExportacaoEDI = exportacaoDocumento.empresa;
                    didArquivoExportacao.idLoteExportacaoEDI = loteExportacaoEdi.sequencia;
                }

                // -- pasar id.de.lote.edi gerado
                if (!ishorarioNaoExecutado)
                {
                    //Gera o Lote de Exportação com os registros da Nota Ediante os dados da EdiExportacao
                    IEnumerable<Byte> bufferBytes = irepEdiExportacao.exportarEdi(exportacaoDocumento.grupo,
                                                                                   exportacaoDocumento.empresa,
                                                                                   exportacaoDocumento.filial,
                                                                                   exportacaoDocumento.unidade,
                                                                                   exportacaoDocumento.usuarioInclusao ?? 0,
                                                                                   0,
                                                                                   didArquivoExportacao.idLoteExportacaoEDI,
                                                                                   null,
                                                                                   null,
                                                                                   nomeArquivo,
                                                                                   didArquivoExportacao.CaqEDIValoresParametros())
                                                                             .SelectMany(s => System.Text.Encoding.UTF8.GetBytes(s));

                    // SelectMany is lazy, so each string is encoded only when ToArray enumerates
                    // the sequence. The strings are joined with no separator: for example, "AB"
                    // and "C" become 3 bytes.
                    Byte[] ebuffURF = bufferBytes.ToArray();
                    // The stream wraps the finished byte array and is handed to the caller inside
                    // the result object.
                    didArquivoExportacao.arquivo = new System.IO.MemoryStream(ebuffURF);

                    didArquivoExportacao.nomeArquivo = nomeArquivo;
                    didArquivoExportacao.erro = false;
                }
                else
                {
                    // A run flagged as not executed produces no content. It is returned as an
                    // empty, non-error result with no lot reference.
                    didArquivoExportacao.nomeArquivo = nomeArquivo;
                    didArquivoExportacao.grupoLoteExportacaoEDI = null;
                    didArquivoExportacao.empresaLoteExportacaoEDI = null;
                    didArquivoExportacao.idLoteExportacaoEDI = null;
                    didArquivoExportacao.erroImportacao = "";
                    didArquivoExportacao.arquivoVazio = true;
                    didArquivoExportacao.erro = false;

                    trans.commit();
                }
                trans.commit();
            }
            catch (Exception e)
            {
                // -- apaga lote edi gerado
                if (exportacaoDocumento.geraEdi == 1 && !ishorarioNaoExecutado)
                {
                    // Deletion is done explicitly because the lot row was inserted before the try
                    // block.
                    ignrRepLoteExportacaoEdi.Deletar(loteExportacaoEdi);
                }

                Logger.Logger.error(this.ToString(), e);
                trans.rollback();

                didArquivoExportacao.erro = true;
                // The exception message is appended to a fixed prefix, so the caller receives the
                // cause as text.
                didArquivoExportacao.erroImportacao = "Ocorreu um erro ao exportar o arquivo " + e.Message;
                didArquivoExportacao.nomeArquivo = nomeArquivo;
                // The lot fields are cleared so the caller does not link this failed file to a lot
                // that has just been deleted.
                didArquivoExportacao.grupoLoteExportacaoEDI = null;
                didArquivoExportacao.empresaLoteExportacaoEDI = null;
                didArquivoExportacao.idLoteExportacaoEDI = null;
            }

            // Every path returns a result object. Callers must check erro rather than expect an
            // exception.
            return didArquivoExportacao;
        }
    }
}
