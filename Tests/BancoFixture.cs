using System;
using Npgsql;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The test database started by scripts/db.sh; each test class that touches it joins this
    /// collection, so they run one after another on the same database.
    /// </summary>
    [CollectionDefinition("banco")]
    public class Banco : ICollectionFixture<Banco>
    {
        public const string Conexao = "Host=127.0.0.1;Port=55432;Database=transporte;Username=postgres";

        public static void executa(string sql)
        {
            using (var cn = new NpgsqlConnection(Conexao))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand(sql, cn)) cmd.ExecuteNonQuery();
            }
        }

        public static object valor(string sql)
        {
            using (var cn = new NpgsqlConnection(Conexao))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand(sql, cn)) return cmd.ExecuteScalar();
            }
        }
    }
}
