using Logger.Util;
using Logger.Util.Enums;
using System;
using System.Linq;

namespace Logger
{
    /// <summary>
    /// Log and parameters of the running service. The other parts call the static members; the
    /// instance is the ILogger of the same service, writing through the same log and status code.
    /// </summary>
    public class Logger : ILogger
    {
        /// <summary>
        /// The running service; code 0 means no registered service.
        /// </summary>
        public static Service service = new Service();

        /// <summary>
        /// Name of the connection string (App.config) the log and the service registry use.
        /// </summary>
        public static string connection = "Logger";

        /// <summary>
        /// When false, the debug calls write nothing.
        /// </summary>
        public static bool isDebug;

        /// <summary>
        /// Value of a parameter of the running service; "" when the service has no such parameter.
        /// </summary>
        public static string buscaParametro(string nomeParametro)
        {
            var parametro = new BLL.GerenciamentoServicoParametro().consultaParametro(service.codigo).FirstOrDefault(x => x.nomeParametro == nomeParametro);
            return parametro == null || parametro.valorParametro == null ? "" : parametro.valorParametro;
        }

        public static void error(object origem, Exception exception)
        {
            grava(TipoLog.Erro, origem, exception.Message, exception.ToString(), null, null, null, null, null, null, null, null, null, null, null);
        }

        public static void error(object origem, string mensagem)
        {
            grava(TipoLog.Erro, origem, mensagem, null, null, null, null, null, null, null, null, null, null, null, null);
        }

        public static void error(object origem, string mensagem, string contexto)
        {
            grava(TipoLog.Erro, origem, mensagem, contexto, null, null, null, null, null, null, null, null, null, null, null);
        }

        public static void debug(object origem, Exception exception)
        {
            if (isDebug)
                grava(TipoLog.Debug, origem, exception.Message, exception.ToString(), null, null, null, null, null, null, null, null, null, null, null);
        }

        public static void debug(object origem, string mensagem)
        {
            debug(origem, mensagem, null);
        }

        public static void debug(object origem, string mensagem, string contexto)
        {
            if (isDebug)
                grava(TipoLog.Debug, origem, mensagem, contexto, null, null, null, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Debug entry tied to a fiscal document, in the order of ILogger.gravarLog.
        /// </summary>
        public static void debug(object origem, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dataEmissao, string chaveAcesso)
        {
            if (isDebug)
                grava(TipoLog.Debug, origem, mensagem, contexto, tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia, CNPJCPFCodigoEmissor, dataEmissao, chaveAcesso);
        }

        private static void grava(TipoLog tipoLog, object origem, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dataEmissao, string chaveAcesso)
        {
            new BLL.LogServico().GravarLog(tipoLog, service, origem == null ? null : origem.ToString(), mensagem, contexto, tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia, CNPJCPFCodigoEmissor, dataEmissao, chaveAcesso);
        }

        public void atualizaStatus(Status status)
        {
            new BLL.GerenciamentoServico().atualizaStatus(service.codigo, status);
        }

        public void gravarLog(TipoLog tipoLog, string rotina, Exception exception)
        {
            grava(tipoLog, rotina, exception.Message, exception.ToString(), null, null, null, null, null, null, null, null, null, null, null);
        }

        public void gravarLog(TipoLog tipoLog, string rotina, string mensagem, string contexto, int? tipoDocumento, int? grupo, int? empresa, int? filial, int? unidade, int? diferenciadorNumero, int? serie, long? numeroSequencia, string CNPJCPFCodigoEmissor, DateTime? dataEmissao, string chaveAcesso)
        {
            grava(tipoLog, rotina, mensagem, contexto, tipoDocumento, grupo, empresa, filial, unidade, diferenciadorNumero, serie, numeroSequencia, CNPJCPFCodigoEmissor, dataEmissao, chaveAcesso);
        }
    }
}
