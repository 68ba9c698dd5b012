namespace Model.RPT
{
    /// <summary>
    /// A report parameter by name and value (also read from a JSON list, e.g.
    /// [{"nome":"numero","valor":"10"}]).
    /// </summary>
    public class Parametro
    {
        public string nome { get; set; }
        public string valor { get; set; }
    }
}
