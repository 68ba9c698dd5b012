/*
 * One vehicle integration numbered one; zero matches no member.
 */
namespace Model.Enums
{
    public enum IntegracaoVeiculo
    {
        SmarTec = 1
    }
}
