/*
 * Appends one log message to an export job, stamped with the current time, through a repository
 * that is disposed when the method returns.
 */
namespace BLL.Arquivo {
    using DAL;
    using DAL.Repositorio.Arquivo;
    using System;
    using Repositorio = DAL.Repositorio;

    public class ExportacaoArquivoLog {
        /// <summary>
        /// Each call inserts a new row; repeated messages are not merged.
        /// </summary>
        public void incluiLog(long idExportacaoArquivo, string mensagem) {
            using (Repositorio.Arquivo.ExportacaoArquivoLog exportacaoArquivoLogRepo = new Repositorio.Arquivo.ExportacaoArquivoLog()) {

                Model.Arquivo.ExportacaoArquivoLog log = new Model.Arquivo.ExportacaoArquivoLog();
                log.dtInc = DateTime.Now;
                log.idExportacaoArquivo_id = idExportacaoArquivo;
                log.mensagem = mensagem;
                exportacaoArquivoLogRepo.inserir(log);
            }

        }
    }
}
