/*
 * Business-layer wrapper over the EDI automatic log repository. It counts log rows for an
 * automatic EDI setup, runs a database function that generates intervals, lists scheduled and
 * pending entries, and updates a log row's file situation. Every situation update goes through the
 * three-argument overload, which reloads the row by its four-part key and refuses to change it
 * while it is Executando. Each method creates its own repository, so no state is shared between
 * calls.
 */
using DAL.Repositorio;
using DAL.Repositorio.FuncaoSchema;
using Model;
using Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
namespace BLL
{
    public class EdiAutomaticoLog
    {
        public int quantidadeLog(Model.EdiAutomatico ediAutomatico)
        {
            // Rows are matched on grupo, empresa and sequencia_id against the setup's sequencia,
            // so the count covers every programming entry of that setup.
            return new DAL.Repositorio.EdiAutomaticoLog().getWhere(x => x.grupo == ediAutomatico.grupo && x.empresa == ediAutomatico.empresa && x.sequencia_id == ediAutomatico.sequencia).Count();
        }

        /// <summary>
        /// Passing a null file name makes the full overload keep the stored nomeArquivo.
        /// </summary>
        public bool atualizaSituacaoEdiAutomaticoLog(Model.EdiAutomaticoLog ediAutomaticoLog, SituacaoArquivoEdiAutomatico situacaoArquivo)
        {
            return this.atualizaSituacaoEdiAutomaticoLog(ediAutomaticoLog, situacaoArquivo, null);
        }

        /// <summary>
        /// Only the four key fields are filled, because the full overload reloads the stored row
        /// and ignores every other field.
        /// </summary>
        public bool atualizaSituacaoEdiAutomaticoLog(int grupo, int empresa, int sequencia, int sequenciaProgramacao, SituacaoArquivoEdiAutomatico situacaoArquivo)
        {
            Model.EdiAutomaticoLog ediAutomaticoLog = new Model.EdiAutomaticoLog();
            ediAutomaticoLog.grupo = grupo;
            ediAutomaticoLog.empresa = empresa;
            ediAutomaticoLog.sequencia_id = sequencia;
            ediAutomaticoLog.sequenciaProgramacao = sequenciaProgramacao;
            return this.atualizaSituacaoEdiAutomaticoLog(ediAutomaticoLog, situacaoArquivo, null);
        }

        public void geraIntervalo()
        {
            // The string result of the EdiAutomaticoLogGerar function is discarded.
            new DAL.Repositorio.EdiAutomaticoLog().executaFuncao<string>(new EdiAutomaticoLogGerar());
        }

        public List<Model.EdiAutomaticoLog> buscarProgramacao()
        {
            return new DAL.Repositorio.EdiAutomaticoLog().buscarProgramacao();
        }

        public List<Model.EdiAutomaticoLog> buscarProgramacaoPendente()
        {
            return new DAL.Repositorio.EdiAutomaticoLog().buscarProgramacaoPendente();
        }

        public bool atualizaSituacaoEdiAutomaticoLog(Model.EdiAutomaticoLog ediAutomaticoLog, SituacaoArquivoEdiAutomatico situacaoArquivo, string nomeArquivo)
        {
            DAL.Repositorio.EdiAutomaticoLog dao = new DAL.Repositorio.EdiAutomaticoLog();
            try
            {
                new DAL.Repositorio.EdiAutomatico().get(ediAutomaticoLog.grupo, ediAutomaticoLog.empresa, ediAutomaticoLog.sequencia_id);
                // The parameter is replaced by the stored row, so only the caller's key values
                // matter and the stored fields are what gets written back.
                ediAutomaticoLog = dao.get(ediAutomaticoLog.grupo, ediAutomaticoLog.empresa, ediAutomaticoLog.sequencia_id, ediAutomaticoLog.sequenciaProgramacao);
                // A row already Executando is left untouched and reported as false, so a running
                // job's state is not overwritten.
                if (ediAutomaticoLog.situacaoArquivo == SituacaoArquivoEdiAutomatico.Executando)
                {
                    string mensagem = String.Format("Procedimento em processamento. {0}", ediAutomaticoLog.keyToString());
                    Logger.Logger.debug(this.ToString(), mensagem, null);
                    return false;
                }
                ediAutomaticoLog.situacaoArquivo = situacaoArquivo;
                ediAutomaticoLog.nomeArquivo = (nomeArquivo ?? ediAutomaticoLog.nomeArquivo);
                dao.update(ediAutomaticoLog);
            }
            catch (Exception ex)
            {
                // Any failure is written to both the Windows event log and the logger and then
                // reported as false, the same result as an Executando refusal.
                Logger.Util.WindowsEventLog.Evento(Logger.Logger.service.nome, Logger.Logger.service.nome, ex, System.Diagnostics.EventLogEntryType.Error);
                Logger.Logger.error(this.ToString() + ".atualizaSituacaoEdiAutomaticoLog", ex);
                return false;
            }
            return true;
        }
    }
}
