namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_ocorrencia_inclui_automaticamente, which records an occurrence of a
    /// document: erro tells whether it failed and mensagem why.
    /// </summary>
    public class OcorrenciaIncluiAutomaticamente
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
