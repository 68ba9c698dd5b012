using System;

namespace BLL.Service.PelvivioExportacaoDocumento
{
    /// <summary>
    /// A Caqueedi EDI file that is also published by link: LinkArquivo is the file's address in
    /// the anonymous area of the Ixlanor server (service parameters URLIXLANOR and
    /// URLIXLANORANONIMO), e.g. http://servidor/anonimo/NF7.txt.
    /// </summary>
    public class Latromi : Caqueedi
    {
        public override ArquivoExportacao gerarArquivo(Model.ExportacaoDocumento exportacaoDocumento,
                                                       Model.ExportacaoDocumentoHorario exportacaoDocumentoHorario,
                                                       String nomeArquivo,
                                                       bool ishorarioNaoExecutado,
                                                       DateTime? datahora)
        {
            ArquivoExportacao arquivoExportacao = base.gerarArquivo(exportacaoDocumento, exportacaoDocumentoHorario, nomeArquivo, ishorarioNaoExecutado, datahora);
            if (!arquivoExportacao.erro && !arquivoExportacao.arquivoVazio)
            {
                arquivoExportacao.LinkArquivo = Logger.Logger.buscaParametro("URLIXLANOR") + Logger.Logger.buscaParametro("URLIXLANORANONIMO") + "/" + Uri.EscapeDataString(arquivoExportacao.nomeArquivo);
            }
            return arquivoExportacao;
        }
    }
}
