/*
 * Outcome of that validation: an error flag and an explanatory message.
 */
namespace Model.Arquivo.Armazenamento
{
    public class ValidarConfiguracaoArmazenamentoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
