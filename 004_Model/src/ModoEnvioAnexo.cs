/*
 * Three attachment modes, ANEXO, CORPOEMAIL and Link, numbered one to three.
 */
namespace Model
{
    public enum ModoEnvioAnexo
    {
        ANEXO = 1,
        CORPOEMAIL = 2,
        Link = 3
    }
}
