namespace Model.TelnetoIntegra.Licenca
{
    /// <summary>
    /// Answer of a licence check: erro when the check could not be made, autorizado when the
    /// licence is valid, and the message that says why.
    /// </summary>
    public class retStatusTokenLicenca
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool autorizado { get; set; }
    }
}
