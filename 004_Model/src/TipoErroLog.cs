/*
 * Four log entry kinds numbered one to four, from Estrutura to Erro.
 */
namespace Model
{
    public enum TipoErroLog
    {
        Estrutura = 1,
        RegraNegocio = 2,
        Aviso = 3,
        Erro = 4
    }
}
