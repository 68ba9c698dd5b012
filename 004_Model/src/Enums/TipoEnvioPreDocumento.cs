namespace Model.Enums
{
    /// <summary>
    /// Channel a pre-export is delivered through.
    /// </summary>
    public enum TipoEnvioPreDocumento
    {
        EMAIL = 1,
        DIRETORIO_EDAT = 2,
        FTP = 3,
        SFTP = 4
    }
}
