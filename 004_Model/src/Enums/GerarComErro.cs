/*
 * Six values starting at zero; SIM is zero, so an unset field reads SIM.
 */
namespace Model.Enums
{
    public enum GerarComErro
    {
        SIM = 0,
        NAO = 1,
        Gerar = 2,
        NaoGerar = 3,
        NaoGerarComErro = 4,
        Normal = 5
    }
}
