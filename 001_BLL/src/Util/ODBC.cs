using System;
using System.Collections.Generic;
using System.IO;

namespace Util
{
    /// <summary>
    /// ODBC data sources as unixODBC keeps them.
    /// </summary>
    public static class ODBC
    {
        /// <summary>
        /// Looks the data source name up in the user's odbc.ini ($ODBCINI, else ~/.odbc.ini), then
        /// in the system one ($ODBCSYSINI/odbc.ini, else /etc/odbc.ini); the first file that has it
        /// wins. The psqlODBC keys are read: Servername (or Server), Port (5432 when absent),
        /// Database, Username (or UserName, UID), Password (or PWD). An unknown name gives
        /// Found = false and no other value.
        /// </summary>
        public static Connection findDSN(string nomeDSN)
        {
            Connection connection = new Connection();

            foreach (string caminho in arquivosDSN())
            {
                foreach (KeyValuePair<string, Dictionary<string, string>> secao in ArquivoIni.secoes(caminho))
                {
                    if (!string.Equals(secao.Key, nomeDSN, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    Dictionary<string, string> valores = secao.Value;
                    connection.Found = true;
                    connection.Host = valor(valores, "Servername", "Server");
                    string porta = valor(valores, "Port");
                    connection.Port = string.IsNullOrEmpty(porta) ? 5432 : Convert.ToInt32(porta);
                    connection.Database = valor(valores, "Database");
                    connection.Username = valor(valores, "Username", "UID");
                    connection.Password = valor(valores, "Password", "PWD");
                    return connection;
                }
            }

            connection.Found = false;
            return connection;
        }

        private static List<string> arquivosDSN()
        {
            List<string> arquivos = new List<string>();
            string odbcIni = Environment.GetEnvironmentVariable("ODBCINI");
            if (!string.IsNullOrEmpty(odbcIni))
            {
                arquivos.Add(odbcIni);
            }
            else
            {
                arquivos.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".odbc.ini"));
            }
            arquivos.Add(Path.Combine(ArquivoIni.pastaSistema(), "odbc.ini"));
            return arquivos;
        }

        private static string valor(Dictionary<string, string> valores, params string[] chaves)
        {
            foreach (string chave in chaves)
            {
                string texto;
                if (valores.TryGetValue(chave, out texto))
                {
                    return texto;
                }
            }
            return null;
        }
    }
}
