namespace Model.Enums.ExportacaoDocumento
{
    /// <summary>
    /// Outcome of one scheduled export slot for one destination.
    /// </summary>
    public enum SituacaoArquivoExportacao
    {
        Arquivo_gerado_com_sucesso = 1,
        Arquivo_gerado_com_erro = 2,
        Arquivo_vazio = 3,
        Exportação_cancelado_pelo_sistema = 4
    }
}
