namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result row of ixlanor.fnc_integracaopneu_tipoveiculopneu_processar_json: one position
    /// stored for the vehicle type (integracaopneu_tipoveiculopneu).
    /// </summary>
    public class IntegracaoPneuTipoVeiculoPneuProcessarJson
    {
        public int id { get; set; }
        public int posicao { get; set; }
        public string descricao { get; set; }
    }
}
