namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of manutencao.fnc_googleapigeocode_retornar: the Google API key to use and the
    /// directions address, or erro with its mensagem.
    /// </summary>
    public class GoogleAPIGeocodeRetornar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int? idgoogleapigeocode { get; set; }
        public string chaveapigoogle { get; set; }
        public string urlgoogleapidirections { get; set; }
    }
}
