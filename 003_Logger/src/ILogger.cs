/*
 * Logging contract for a service: it updates status, logs an exception for a routine, and logs a
 * message with optional numeric, date and key fields, each classified by TipoLog.
 */
using Logger.Util.Enums;
using System;

namespace Logger
{
    public interface ILogger
    {
        
        void atualizaStatus(Status status);

       void gravarLog(TipoLog tipoLog, string rotina, Exception exception);

        
     void gravarLog(TipoLog tipoLog, string rotina, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dataEmissao, string chaveAcesso);
 }
}
