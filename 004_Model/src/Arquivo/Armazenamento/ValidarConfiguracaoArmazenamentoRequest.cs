/*
 * Input for validating a storage setup. The configuration id is nullable, so it can be omitted.
 */
namespace Model.Arquivo.Armazenamento
{
    public class ValidarConfiguracaoArmazenamentoRequest
    {
        public int tipoarmazenamento { get; set; }
        public string caminhoarmazenamento { get; set; }
        public int? idconfiguracaoarmazenamento { get; set; }
    }
}
