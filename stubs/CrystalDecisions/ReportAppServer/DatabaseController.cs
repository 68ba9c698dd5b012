// Stand-in for CrystalDecisions.ReportAppServer.Controllers.DatabaseController of the Crystal
// Reports runtime, written for this project: the report's database and its connections.
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.Shared;

namespace CrystalDecisions.ReportAppServer.Controllers
{
    public class DatabaseController
    {
        private readonly ReportDocument report;

        /// <summary>
        /// The template is opaque here, so its database has no tables.
        /// </summary>
        public Database Database { get; } = new Database();

        internal DatabaseController(ReportDocument report)
        {
            this.report = report;
        }

        /// <summary>
        /// One entry per data source connection of the report, its attributes taken from the logon
        /// it holds; the connections of this stand-in are ODBC ones (Crystal's crdb_odbc.dll). The
        /// argument (a filter) is not used.
        /// </summary>
        public ConnectionInfos GetConnectionInfos(ConnectionInfo connectionInfo)
        {
            ConnectionInfos connectionInfos = new ConnectionInfos();
            foreach (IConnectionInfo connection in report.DataSourceConnections)
            {
                ConnectionInfo info = new ConnectionInfo();
                info.Attributes["Server"] = connection.ServerName;
                info.Attributes["Database"] = connection.DatabaseName;
                info.Attributes["User ID"] = connection.UserID;
                info.Attributes["Database DLL"] = "crdb_odbc.dll";
                connectionInfos.Add(info);
            }
            return connectionInfos;
        }
    }
}
