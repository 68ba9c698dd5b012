/*
 * Carries the import function's outcome in two fields: erro as a flag and mensagem as its text.
 */
namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_infracaotransito_registro_processar_importacao.
    /// </summary>
    public class InfracaoTransitoRegistroProcessarImportacao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
