using System;
using System.Data.Entity;
using System.Linq;
using Logger.DAL.Mapping;

namespace Logger.DAL
{
    /// <summary>
    /// Context of the service log and registry, on the connection string named by
    /// Logger.connection; it registers every mapping of this assembly.
    /// </summary>
    public class ContextLogger : DbContext
    {
        static ContextLogger()
        {
            Database.SetInitializer<ContextLogger>(null);
        }

        public ContextLogger() : base("name=" + Logger.connection)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("public");
            foreach (Type tipo in typeof(ContextLogger).Assembly.GetTypes().Where(t => typeof(IMapping).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            {
                modelBuilder.Configurations.Add((dynamic)Activator.CreateInstance(tipo));
            }
        }
    }
}
