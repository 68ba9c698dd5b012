// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument of the Crystal Reports
// runtime, written for this project. It treats the template as an opaque file: it keeps the
// logon and the parameters it is given, and an export writes the report's name and the parameter
// values, one line each, as a real PDF or as a CSV text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.Shared;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// A report loaded from a template file. Its name is the file name without extension; it has
    /// one data source connection and no subreports.
    /// </summary>
    public class ReportDocument
    {
        private string nome;
        private readonly List<KeyValuePair<string, object>> parametros = new List<KeyValuePair<string, object>>();
        private ISCDReportClientDocument reportClientDocument;

        public bool IsLoaded { get; private set; }
        public List<IConnectionInfo> DataSourceConnections { get; } = new List<IConnectionInfo>();
        public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        /// <summary>
        /// Records written by the last export: one per parameter value.
        /// </summary>
        public Rows Rows { get; } = new Rows();

        public ISCDReportClientDocument ReportClientDocument
        {
            get
            {
                if (reportClientDocument == null)
                {
                    reportClientDocument = new ISCDReportClientDocument(this);
                }
                return reportClientDocument;
            }
        }

        /// <summary>
        /// Reads the template file; a missing or unreadable file throws.
        /// </summary>
        public void Load(string filename)
        {
            File.ReadAllBytes(filename);
            nome = Path.GetFileNameWithoutExtension(filename);
            parametros.Clear();
            DataSourceConnections.Clear();
            DataSourceConnections.Add(new ConexaoFonteDados());
            Rows.Count = 0;
            IsLoaded = true;
        }

        /// <summary>
        /// Sets the logon of every data source connection.
        /// </summary>
        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            verificaCarregado();
            foreach (IConnectionInfo connection in DataSourceConnections)
            {
                connection.SetConnection(server, database, user, password);
            }
        }

        /// <summary>
        /// Sets the value of the named parameter; a new name is added after the others.
        /// </summary>
        public void SetParameterValue(string name, object val)
        {
            verificaCarregado();
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            int indice = parametros.FindIndex(p => p.Key == name);
            if (indice >= 0)
            {
                parametros[indice] = new KeyValuePair<string, object>(name, val);
            }
            else
            {
                parametros.Add(new KeyValuePair<string, object>(name, val));
            }
        }

        /// <summary>
        /// Sets the value of the parameter at that position; a position not yet set throws.
        /// </summary>
        public void SetParameterValue(int index, object val)
        {
            verificaCarregado();
            if (index < 0 || index >= parametros.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            parametros[index] = new KeyValuePair<string, object>(parametros[index].Key, val);
        }

        /// <summary>
        /// Writes the report to the file in the given format.
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            ExportOptions options = new ExportOptions();
            options.ExportDestinationType = ExportDestinationType.DiskFile;
            options.ExportFormatType = formatType;
            options.ExportFormatOptions = new CharacterSeparatedValuesFormatOptions();
            options.ExportDestinationOptions = new DiskFileDestinationOptions();
            options.ExportDestinationOptions.DiskFileName = fileName;
            Export(options);
        }

        /// <summary>
        /// Writes the report as the options say: a PDF with one paragraph per line, or a CSV text
        /// whose fields (the name, then each value) are wrapped in Delimiter and separated by
        /// SeparatorText.
        /// </summary>
        public void Export(ExportOptions options)
        {
            verificaCarregado();
            string arquivo = options.ExportDestinationOptions.DiskFileName;

            if (options.ExportFormatType == ExportFormatType.PortableDocFormat)
            {
                using (FileStream saida = new FileStream(arquivo, FileMode.Create))
                {
                    Document documento = new Document();
                    PdfWriter.GetInstance(documento, saida);
                    documento.Open();
                    documento.Add(new Paragraph(nome));
                    foreach (KeyValuePair<string, object> parametro in parametros)
                    {
                        documento.Add(new Paragraph(parametro.Key + ": " + texto(parametro.Value)));
                    }
                    documento.Close();
                }
            }
            else
            {
                CharacterSeparatedValuesFormatOptions formato = options.ExportFormatOptions ?? new CharacterSeparatedValuesFormatOptions();
                string delimitador = formato.Delimiter ?? "";
                List<string> campos = new List<string>();
                campos.Add(delimitador + nome + delimitador);
                foreach (KeyValuePair<string, object> parametro in parametros)
                {
                    campos.Add(delimitador + texto(parametro.Value) + delimitador);
                }
                File.WriteAllText(arquivo, string.Join(formato.SeparatorText ?? "", campos), new UTF8Encoding(false));
            }

            Rows.Count = parametros.Count;
        }

        /// <summary>
        /// Releases the loaded template.
        /// </summary>
        public void Close()
        {
            IsLoaded = false;
        }

        public void Dispose()
        {
            Close();
        }

        private void verificaCarregado()
        {
            if (!IsLoaded)
            {
                throw new InvalidOperationException("Load report failed.");
            }
        }

        private static string texto(object valor)
        {
            return Convert.ToString(valor, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A data source connection; it holds what it is given.
        /// </summary>
        private class ConexaoFonteDados : IConnectionInfo
        {
            public string ServerName { get; private set; }
            public string DatabaseName { get; private set; }
            public string UserID { get; private set; }
            public string Password { get; private set; }

            public void SetConnection(string server, string database, string user, string password)
            {
                ServerName = server;
                DatabaseName = database;
                UserID = user;
                Password = password;
            }
        }
    }
}
