/*
 * Five EDI sources numbered like TipoExportacao, from Email 1 to WebService 5.
 */
namespace Model.Enums
{
    public enum OrigemEDI
    {
        Email = 1,
        Diretorio = 2,
        FTP = 3,
        SFTP = 4,
        WebService = 5
    }
}
