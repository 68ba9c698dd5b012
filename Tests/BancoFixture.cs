using System;
using System.Configuration;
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
        public static readonly string Conexao = ConfigurationManager.ConnectionStrings["Context"].ConnectionString;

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
