/*
 * Four environments; PRODUCAO is zero, the value of an unset field.
 */
namespace Model.Enums
{
    public enum Ambiente
    {
        PRODUCAO = 0,
        HOMOLOGACAO = 1,
        Normal = 2,
        Integracao = 3
    }
}
