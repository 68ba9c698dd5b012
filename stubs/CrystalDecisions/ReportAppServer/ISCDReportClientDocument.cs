// Stand-in for CrystalDecisions.ReportAppServer.ClientDoc.ISCDReportClientDocument of the Crystal
// Reports runtime, written for this project: the report's data definition as BLL walks it.
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.ReportAppServer.ClientDoc
{
    public class ISCDReportClientDocument
    {
        public DatabaseController DatabaseController { get; }
        public RowsetController RowsetController { get; }

        public Database Database
        {
            get { return DatabaseController.Database; }
        }

        internal ISCDReportClientDocument(ReportDocument report)
        {
            DatabaseController = new DatabaseController(report);
            RowsetController = new RowsetController();
        }
    }
}
