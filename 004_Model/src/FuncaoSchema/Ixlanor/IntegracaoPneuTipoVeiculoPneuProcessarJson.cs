namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result row of ixlanor.fnc_integracaopneu_tipoveiculopneu_processar_json.
    /// </summary>
    public class IntegracaoPneuTipoVeiculoPneuProcessarJson
    {
    }
}
