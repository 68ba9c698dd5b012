/*
 * Four actions numbered one to four, so zero matches no member.
 */
namespace Model.ApiDocumento.AssociacaoColeta
{
    public enum Acao
    {
        Associar = 1,
        Passar = 2,
        Realizar = 3,
        Finalizar = 4
    }
}
