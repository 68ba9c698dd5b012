namespace Util
{
    /// <summary>
    /// The parts of a database connection. Found is false when the source named none.
    /// </summary>
    public class Connection
    {
        public bool Found { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string Database { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
