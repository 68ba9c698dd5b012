/*
 * Result of an association call: integration flag, error flag and message.
 */
namespace Model.ApiDocumento
{
    public class RetornoWSAssociacao
    {
        public bool integrou { get; set; }
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
