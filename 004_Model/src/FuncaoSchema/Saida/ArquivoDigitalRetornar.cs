namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of arquivo.fnc_arquivodigital_retornar: the name and content of a digital file, read from
    /// its own row or, once synchronised, from its stored file.
    /// </summary>
    public class ArquivoDigitalRetornar
    {
        public string nomeArquivo { get; set; }
        public byte[] arquivo { get; set; }
    }
}
