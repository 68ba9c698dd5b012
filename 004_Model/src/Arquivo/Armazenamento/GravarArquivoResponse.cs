/*
 * Outcome of writing a file: error flag and message, plus the storage type, the configuration id,
 * the path and the file bytes themselves.
 */
namespace Model.Arquivo.Armazenamento
{
    public class GravarArquivoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int tipoarmazenamento { get; set; }
        public int idconfiguracaoarmazenamento { get; set; }
        public byte[] conteudoArquivo { get; set; }
        public string caminhoarmazenamento { get; set; }
    }
}
