namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_consulta_ipvadpvat.
    /// </summary>
    public class ConsultaIpvaDpvat
    {
    }
}
