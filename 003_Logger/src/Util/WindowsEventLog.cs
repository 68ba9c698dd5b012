/*
 * Writes log text to the system event log. Each Evento overload turns its input into a single text
 * and passes it to grava. grava registers the event source under the named log when it is missing,
 * then writes the entry. Any exception from the event log calls is caught and dropped, so a caller
 * never sees a failure from this class.
 */
using Logger.Util.Enums;
using System;
using System.Diagnostics;
using System.Text;

namespace Logger.Util
{
    /// <summary>
    /// Last resort of the log: entries go to the system event log (under Mono, where
    /// MONO_EVENTLOG_TYPE points). A failure here is swallowed, as the caller is already handling one.
    /// </summary>
    public static class WindowsEventLog
    {
        public static void Evento(string origem, string nomeLog, Exception exception, EventLogEntryType tipo)
        {
            // exception.ToString() yields the type, message and stack trace, including inner
            // exceptions. This call sits outside grava's try block, so a null exception throws
            // here instead of being swallowed.
            grava(origem, nomeLog, exception.ToString(), tipo);
        }

        public static void Evento(string origem, string nomeLog, EventLogEntryType tipo, TipoLog tipoLog, string rotina, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dtEmissao, string chaveAcesso)
        {
            // Each field goes on its own "name: value" line. A null value concatenates as empty
            // text, so grupo null gives "grupo: ". dtEmissao is formatted by DateTime.ToString
            // with the current culture.
            StringBuilder s = new StringBuilder();
            s.AppendLine("tipoLog: " + tipoLog);
            s.AppendLine("rotina: " + rotina);
            s.AppendLine("mensagem: " + mensagem);
            s.AppendLine("contexto: " + contexto);
            s.AppendLine("tipoDocumento: " + tipoDocumento);
            s.AppendLine("grupo: " + grupo);
            s.AppendLine("empresa: " + empresa);
            s.AppendLine("filial: " + filial);
            s.AppendLine("unidade: " + unidade);
            s.AppendLine("diferenciadorNumero: " + diferenciadorNumero);
            s.AppendLine("serie: " + serie);
            s.AppendLine("numeroSequencia: " + numeroSequencia);
            s.AppendLine("cnpjCpfCodigoEmissor: " + CNPJCPFCodigoEmissor);
            s.AppendLine("dtEmissao: " + dtEmissao);
            s.AppendLine("chaveAcesso: " + chaveAcesso);
            grava(origem, nomeLog, s.ToString(), tipo);
        }

        private static void grava(string origem, string nomeLog, string texto, EventLogEntryType tipo)
        {
            try
            {
                // The source must be registered before WriteEntry can use it. If the source
                // already exists under another log, entries go to that log and nomeLog has no
                // effect.
                if (!EventLog.SourceExists(origem))
                    EventLog.CreateEventSource(origem, nomeLog);
                EventLog.WriteEntry(origem, texto, tipo);
            }
            catch (Exception)
            { }
        }
    }
}
