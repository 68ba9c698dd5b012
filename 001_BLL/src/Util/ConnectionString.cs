using Npgsql;

namespace Util
{
    /// <summary>
    /// Reads a PostgreSQL connection string.
    /// </summary>
    public static class ConnectionString
    {
        /// <summary>
        /// Splits a connection string such as "Host=db;Port=5432;Database=x;Username=u;Password=p"
        /// into its parts. Keys are read as Npgsql reads them (Server, User Id, ... too); a missing
        /// port is 5432, a missing password null.
        /// </summary>
        public static Connection BuscaDados(string connectionString)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(connectionString);

            Connection connection = new Connection();
            connection.Host = builder.Host;
            connection.Port = builder.Port;
            connection.Database = builder.Database;
            connection.Username = builder.Username;
            connection.Password = builder.Password;
            connection.Found = !string.IsNullOrEmpty(builder.Host);
            return connection;
        }
    }
}
