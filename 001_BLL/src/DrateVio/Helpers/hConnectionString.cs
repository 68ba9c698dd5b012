namespace DrateVio.Helpers
{
    /// <summary>
    /// The parts of a configured connection string (e.g. ConnectionStrings["Context"]). The
    /// provider is Npgsql here, and the string is read as Util.ConnectionString.BuscaDados reads it.
    /// </summary>
    public class hConnectionString
    {
        public string Servidor { get; set; }
        public int Porta { get; set; }
        public string NomeBanco { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }

        public hConnectionString(string providerName, string connectionString)
        {
            Util.Connection connection = Util.ConnectionString.BuscaDados(connectionString);
            Servidor = connection.Host;
            Porta = connection.Port;
            NomeBanco = connection.Database;
            Usuario = connection.Username;
            Senha = connection.Password;
        }
    }
}
