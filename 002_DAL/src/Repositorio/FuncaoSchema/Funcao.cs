namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// A call of a database function: select * from nome (parametros), read by the repository.
    /// </summary>
    public class Funcao
    {
        /// <summary>
        /// schema.function, e.g. ixlanor.fnc_pneu_retornar_posicoes.
        /// </summary>
        public string nome { get; set; }
        public object[] parametros { get; set; }
        /// <summary>
        /// Type passes the parameters as one row: nome ((p0, p1, ...)).
        /// </summary>
        public tipoParametro tipoParametro { get; set; }
        /// <summary>
        /// When set, the result is read under this name (select * from nome (...) AS campoRetorno).
        /// </summary>
        public string campoRetorno { get; set; }
    }

    /// <summary>
    /// How a Funcao passes its parameters; the default passes them one by one.
    /// </summary>
    public enum tipoParametro
    {
        Type = 1
    }
}
