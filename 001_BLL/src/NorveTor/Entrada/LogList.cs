/*
 * Collection of Log entries. logs stays null until the first add or an explicit assignment.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BLL.NorveTor.Entrada
{
    public class LogList
    {

        public List<Log> logs { get; set; }

        /// <summary>
        /// Creates the list on first use, so callers can add without initializing it first.
        /// </summary>
        public void add(Log log)
        {
            if (this.logs == null)
                this.logs = new List<Log>();
            this.logs.Add(log);
        }
    }


}
