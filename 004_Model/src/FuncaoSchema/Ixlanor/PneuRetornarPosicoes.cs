namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result row of ixlanor.fnc_pneu_retornar_posicoes: one position of the vehicle's type in the
    /// tyre integration, with the tyre fitted there (numerofogo and its external code, null when
    /// the position is empty).
    /// </summary>
    public class PneuRetornarPosicoes
    {
        public int posicao { get; set; }
        public string descricao { get; set; }
        public string numerofogo { get; set; }
        public string codigoexternopneu { get; set; }
    }
}
