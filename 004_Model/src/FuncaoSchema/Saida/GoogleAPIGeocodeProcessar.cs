namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of manutencao.fnc_googleapigeocode_processar, which records one use of a key.
    /// </summary>
    public class GoogleAPIGeocodeProcessar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
