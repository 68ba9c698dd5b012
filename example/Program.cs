/*
 * Registers a service with the logging library under the code and name given on the command line,
 * reads one parameter and writes an error log entry. It then prints the stored service record and
 * all of its log rows. The defaults are code 1 and name Exemplo, and a non-numeric first argument
 * makes int.Parse throw.
 */
using System;
using System.Linq;
using Logger.Util;
using Logger.Util.Enums;

namespace Example
{
    /// <summary>
    /// Starts as a service would: registers itself, reads one of its parameters and logs an event.
    /// Usage: Example [codigo] [nome]
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            int codigo = args.Length > 0 ? int.Parse(args[0]) : 1;
            string nome = args.Length > 1 ? args[1] : "Exemplo";

            Logger.Logger.service = new Service() { codigo = codigo, nome = nome };
            var servicos = new Logger.BLL.GerenciamentoServico();
            // Inserts the service on the first run and otherwise updates its description, name and
            // version, so repeated runs keep a single record per code.
            if (servicos.get(codigo) == null)
                servicos.insert(new Logger.Model.GerenciamentoServico(codigo) { nome = nome, descricao = "Serviço de exemplo", versao = "1.0" });
            else
                servicos.atualiza(codigo, "Serviço de exemplo", nome, "1.0");
            new Logger.Logger().atualizaStatus(Status.Executando);

            var parametros = new Logger.BLL.GerenciamentoServicoParametro();
            // Reads NUMEROTHREAD from the service's current parameters with default "5" and casts
            // the result to int. It is printed beside the raw string from buscaParametro so the
            // two reads can be compared.
            int numeroThread = (int)parametros.retornaValor(parametros.consultaParametro(codigo), codigo, FormatoCampo.Integer, "NUMEROTHREAD", "Tarefas simultâneas", "5");
            Console.WriteLine("NUMEROTHREAD = " + numeroThread + " (buscaParametro: \"" + Logger.Logger.buscaParametro("NUMEROTHREAD") + "\")");

            Logger.Logger.error("Example.Main", "Evento de exemplo registrado às " + DateTime.Now.ToString("HH:mm:ss"));

            var servico = servicos.get(codigo);
            Console.WriteLine("Serviço " + servico.codigoServico + " " + servico.nome + " versão " + servico.versao + ", status " + servico.status + ", última execução " + servico.dtUltimaExecucao);
            // Log rows are read straight through the context, ordered by sequencia, and tipoLog is
            // cast to TipoLog so that its name is printed.
            using (var contexto = new Logger.DAL.ContextLogger())
            {
                foreach (var log in contexto.Set<Logger.Model.LogServico>().Where(x => x.codigoServico == codigo).OrderBy(x => x.sequencia).ToList())
                    Console.WriteLine("Log " + log.sequencia + " [" + (TipoLog)log.tipoLog + "] " + log.dataHora.ToString("yyyy-MM-dd HH:mm:ss") + " " + log.rotina + ": " + log.mensagem);
            }
            return 0;
        }
    }
}
