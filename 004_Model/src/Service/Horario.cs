using System;

namespace Model.Service
{
    /// <summary>
    /// One slot of an export schedule: the date and time it is due.
    /// </summary>
    public class Horario
    {
        public DateTime dataHora { get; set; }
    }
}
