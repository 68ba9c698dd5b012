namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result row of ixlanor.fnc_pneu_retornar_posicoes.
    /// </summary>
    public class PneuRetornarPosicoes
    {
    }
}
