/*
 * Delivery channels from Email 1 to WebService 5; ExportacaoArquivo imports this enum as
 * TipoEnvio.
 */
namespace Model
{
    public enum TipoExportacao
    {
        Email = 1,
        Diretorio = 2,
        FTP = 3,
        SFTP = 4,
        WebService = 5
    }
}
