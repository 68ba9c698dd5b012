namespace Model.Enums
{
    /// <summary>
    /// State of a scheduled run of an automatic EDI (ediautomaticolog.situacaoarquivo).
    /// </summary>
    public enum SituacaoArquivoEdiAutomatico
    {
        Pendente = 1,
        Executando = 2,
        Finalizado = 3,
        Erro = 4
    }
}
