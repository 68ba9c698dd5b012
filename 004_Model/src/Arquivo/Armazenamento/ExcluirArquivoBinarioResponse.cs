/*
 * Outcome of deleting a stored binary file: error flag plus message.
 */
namespace Model.Arquivo.Armazenamento
{
    public class ExcluirArquivoBinarioResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
