using System.Collections.Generic;
using System.IO;

namespace DrateVio.Helpers
{
    /// <summary>
    /// The ODBC drivers installed on this machine, as unixODBC lists them.
    /// </summary>
    public class hOdbcDataSource
    {
        /// <summary>
        /// The driver names, in file order: the sections of odbcinst.ini in $ODBCSYSINI (else
        /// /etc), less the [ODBC] section of global settings. No file gives an empty list.
        /// </summary>
        public List<string> GetDriverNames()
        {
            List<string> nomes = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> secao in Util.ArquivoIni.secoes(Path.Combine(Util.ArquivoIni.pastaSistema(), "odbcinst.ini")))
            {
                if (secao.Key.ToUpper() != "ODBC")
                {
                    nomes.Add(secao.Key);
                }
            }
            return nomes;
        }
    }
}
