namespace Util
{
    /// <summary>
    /// One file to put into a zip: the name of its entry and its content.
    /// </summary>
    public class ArquivoParaCompactar
    {
        public string nomeArquivo { get; set; }
        public byte[] conteudoArquivo { get; set; }

        public ArquivoParaCompactar(string nomeArquivo, byte[] conteudoArquivo)
        {
            this.nomeArquivo = nomeArquivo;
            this.conteudoArquivo = conteudoArquivo;
        }
    }
}
