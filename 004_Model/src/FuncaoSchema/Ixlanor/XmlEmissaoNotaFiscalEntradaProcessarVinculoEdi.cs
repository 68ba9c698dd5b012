namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_xmlemissaonotafiscalentrada_processar_vinculoedi, which links the
    /// entry-invoice keys of a stored file: erro tells whether it failed and mensagem why.
    /// </summary>
    public class XmlEmissaoNotaFiscalEntradaProcessarVinculoEdi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
