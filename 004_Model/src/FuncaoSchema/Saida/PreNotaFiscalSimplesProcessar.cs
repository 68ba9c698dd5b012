namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of public.fnc_prenotafiscalsimples_processar: erro tells whether the pre-invoice did not
    /// become an entry invoice and mensagem why.
    /// </summary>
    public class PreNotaFiscalSimplesProcessar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
