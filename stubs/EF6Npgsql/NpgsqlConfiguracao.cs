// Stand-in replacement for the EF6 Npgsql provider (EntityFramework6.Npgsql), written for this project:
// code-based registration, for contexts that opt in with [DbConfigurationType(typeof(NpgsqlConfiguracao))].
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Npgsql;

namespace EF6Npgsql
{
    public class NpgsqlConfiguracao : DbConfiguration
    {
        public NpgsqlConfiguracao()
        {
            SetProviderServices("Npgsql", NpgsqlProviderServices.Instance);
            // Needed when Npgsql is not listed under system.data/DbProviderFactories (Mono's machine.config lacks it).
            SetProviderFactory("Npgsql", NpgsqlFactory.Instance);
            SetDefaultConnectionFactory(new NpgsqlConnectionFactory());
        }
    }

    // Turns a bare database name into an Npgsql connection; full connection strings are used as they are.
    public class NpgsqlConnectionFactory : IDbConnectionFactory
    {
        public string BaseConnectionString { get; set; }

        public NpgsqlConnectionFactory()
            : this("Host=127.0.0.1;Username=postgres")
        {
        }

        public NpgsqlConnectionFactory(string baseConnectionString)
        {
            BaseConnectionString = baseConnectionString;
        }

        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            if (nameOrConnectionString.Contains("="))
                return new NpgsqlConnection(nameOrConnectionString);
            var builder = new NpgsqlConnectionStringBuilder(BaseConnectionString);
            builder.Database = nameOrConnectionString;
            return new NpgsqlConnection(builder.ConnectionString);
        }
    }
}
