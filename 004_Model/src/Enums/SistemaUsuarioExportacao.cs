namespace Model.Enums
{
    /// <summary>
    /// System whose user a queued FTP/SFTP export connects as (stored in ftpTipoConexao).
    /// </summary>
    public enum SistemaUsuarioExportacao
    {
        KN = 1
    }
}
