/*
 * Payload format; ExportacaoArquivo uses XML (1) when none is given.
 */
namespace Model
{
    public enum TipoConteudo
    {
        XML = 1,
        JSON = 2
    }
}
