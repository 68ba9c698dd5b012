namespace Model
{
    /// <summary>
    /// Value of one parameter of a database function run by name, in the order of the function.
    /// </summary>
    public class ParametroFuncao
    {
        public object valor { get; set; }
    }
}
