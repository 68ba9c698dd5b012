/*
 * Sends a log entry to the log repository and converts TipoLog to its integer value. The other
 * arguments, nullable fields included, go through unchanged. A new repository instance is created
 * for each call.
 */
using System;
using Logger.DAL;
using Logger.DAL.Repositorio;
using Logger.Util.Enums;
using Logger.Util;
using Logger.Util.Constants.Servicos;

namespace Logger.BLL
{
    public class LogServico
    {
     public void GravarLog(TipoLog tipoLog, Service service, string rotina, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dataEmissao, string chaveAcesso)
     {
      new DAL.Repositorio.LogServico().gravarLog((int)tipoLog, service,rotina, mensagem, contexto, tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia, CNPJCPFCodigoEmissor, dataEmissao, chaveAcesso);

     }
    }
}
