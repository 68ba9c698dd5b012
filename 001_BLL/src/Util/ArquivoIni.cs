using System;
using System.Collections.Generic;
using System.IO;

namespace Util
{
    /// <summary>
    /// Reads the ini files where unixODBC keeps its data sources (odbc.ini) and drivers
    /// (odbcinst.ini): "[Section]" lines, then "key = value" lines; ';' and '#' start comments.
    /// Section and key names are compared without case.
    /// </summary>
    internal static class ArquivoIni
    {
        /// <summary>
        /// The sections of the file in file order, each with its keys; an absent file gives none.
        /// </summary>
        internal static List<KeyValuePair<string, Dictionary<string, string>>> secoes(string caminho)
        {
            List<KeyValuePair<string, Dictionary<string, string>>> secoes = new List<KeyValuePair<string, Dictionary<string, string>>>();
            if (string.IsNullOrEmpty(caminho) || !File.Exists(caminho))
            {
                return secoes;
            }

            Dictionary<string, string> atual = null;
            foreach (string linhaArquivo in File.ReadAllLines(caminho))
            {
                string linha = linhaArquivo.Trim();
                if (linha.Length == 0 || linha.StartsWith(";") || linha.StartsWith("#"))
                {
                    continue;
                }

                if (linha.StartsWith("[") && linha.EndsWith("]"))
                {
                    atual = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    secoes.Add(new KeyValuePair<string, Dictionary<string, string>>(linha.Substring(1, linha.Length - 2).Trim(), atual));
                    continue;
                }

                int igual = linha.IndexOf('=');
                if (atual != null && igual > 0)
                {
                    atual[linha.Substring(0, igual).Trim()] = linha.Substring(igual + 1).Trim();
                }
            }
            return secoes;
        }

        /// <summary>
        /// The folder of the system-wide files: $ODBCSYSINI, else /etc.
        /// </summary>
        internal static string pastaSistema()
        {
            string pasta = Environment.GetEnvironmentVariable("ODBCSYSINI");
            return string.IsNullOrEmpty(pasta) ? "/etc" : pasta;
        }
    }
}
