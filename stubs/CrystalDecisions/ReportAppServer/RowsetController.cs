// Stand-in for CrystalDecisions.ReportAppServer.Controllers.RowsetController of the Crystal
// Reports runtime, written for this project.
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.ReportAppServer.Controllers
{
    public class RowsetController
    {
        /// <summary>
        /// The SQL the report runs for the group. This stand-in reads no database, so it is empty.
        /// </summary>
        public void GetSQLStatement(GroupPath groupPath, out string sqlStatement)
        {
            sqlStatement = string.Empty;
        }
    }
}
