/*
 * HTTP method choice; ExportacaoArquivo falls back to GET (1) when none is given.
 */
namespace Model
{
    public enum MetodoEnvio
    {
        GET = 1,
        POST = 2
    }
}
