/*
 * Outcome of a storage synchronization: an error flag and a message.
 */
namespace Model.Arquivo.Armazenamento
{
    public class SincronizarArmazenamentoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
