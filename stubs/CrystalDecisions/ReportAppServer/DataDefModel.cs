// Stand-ins for CrystalDecisions.ReportAppServer.DataDefModel of the Crystal Reports runtime,
// written for this project: the data definition types BLL names, as plain holders.
using System.Collections.Generic;

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class Tables : List<ISCRTable>
    {
    }

    public interface ISCRTable
    {
        string Name { get; }
    }

    /// <summary>
    /// A table given by an SQL command.
    /// </summary>
    public class CommandTable : ISCRTable
    {
        public string Name { get; set; }
        public string CommandText { get; set; }
    }

    public class GroupPath
    {
    }

    public class ConnectionInfos : List<ConnectionInfo>
    {
    }

    public class ConnectionInfo
    {
        public PropertyBag Attributes { get; } = new PropertyBag();
    }

    public class PropertyBag : Dictionary<string, object>
    {
    }
}
