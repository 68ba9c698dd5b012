// Stand-in for CrystalDecisions.Shared.IConnectionInfo of the Crystal Reports runtime, written
// for this project: a report's data source connection.
namespace CrystalDecisions.Shared
{
    public interface IConnectionInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        string UserID { get; }
        string Password { get; }

        void SetConnection(string server, string database, string user, string password);
    }
}
