namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_geradados_macrorastreadora.
    /// </summary>
    public class RetGeraDadosMacroRastreadora
    {
    }
}
