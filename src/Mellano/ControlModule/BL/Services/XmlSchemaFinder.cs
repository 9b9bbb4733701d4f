/*
 * Reads an XML report to find which schema it uses and a few identifying attributes, then looks up
 * the matching XSD text and descriptions in a SQLite catalogue in the application's App_Data
 * folder. XmlSchemaService.GetXmlSchemaInfoFor builds a finder, runs FindSchema once over the
 * reader, and returns the finder as IXmlSchemaInfo, whose properties carry the results. FindSchema
 * works in three steps. It first scans each start element that has attributes, keeping the first
 * value found for each attribute. It then queries table SPPFD by code and form version, and
 * SCHEMAS by schema name. Finally it joins the XSD fragments and encodes them as code page 1251
 * bytes.
 */
using System.Xml;

using Mellano.ControlModule.Contract;
using System.Text;
using System.Data.SqlServerCe;
using System;
using System.IO;
using System.Data.SQLite;
using System.Collections.Generic;


namespace Mellano.ControlModule.BL.Services
{
    internal class XmlSchemaFinder : IXmlSchemaInfo
    {
        private readonly XmlSchemaFinderSettings _settings;

        /// <summary>
        /// Catalogue rows are stored flat, three values per row in the order SCHMXSD, NAIM,
        /// PERPRIM; only indexes 0 to 2 are read later, so the first matching row wins.
        /// </summary>
        private List<string> _fileNames = new List<string>();
        /// <summary>
        /// Collects XSD text from SCHEMAS rows, which are concatenated in the order the reader
        /// returns them.
        /// </summary>
        private List<string> _xsdList = new List<string>();

        public XmlSchemaFinder(XmlSchemaFinderSettings settings)
        {
            _settings = settings;
        }

        public byte[] XmlSchema { get; private set; }
        public string XmlSchemaString { get; private set; }
        public string XmlSchemaName { get; private set; }
        public string XmlSchemaKND { get; private set; }
        public string XmlSchemaDescription { get; private set; }
        public string XmlSchemaFullDescription { get; private set; }
        public string XmlSchemaPeriod { get; private set; }
        public string XmlSchemaYear { get; private set; }
        /// <summary>
        /// Private because it only serves as the version key of the SPPFD query.
        /// </summary>
        private string XmlReportVersion { get; set; }

        public void FindSchema(XmlTextReader xmlReport)
        {
            // Cleared so that the first-value-wins checks in the loop below start from null.
            XmlSchemaName = null;
            XmlSchemaKND = null;
            XmlSchemaDescription = null;
            XmlSchemaFullDescription = null;
            XmlSchemaPeriod = null;
            XmlSchemaYear = null;

            // Consumes the reader to its end. An attribute repeated on several elements keeps its
            // value from the first element in document order.
            while (xmlReport.Read())
            {
                if (xmlReport.IsStartElement())
                {
                    if (xmlReport.MoveToFirstAttribute())
                    {
                        if (XmlSchemaName == null)
                            XmlSchemaName = xmlReport.GetAttribute("noNamespaceSchemaLocation",
                                                                   "http://www.w3.org/2001/XMLSchema-instance");
                        if (XmlSchemaKND == null)
                        {
                            // Индекс is read only when КНД is absent on the same element.
                            XmlSchemaKND = xmlReport.GetAttribute("КНД");
                            if (XmlSchemaKND == null) XmlSchemaKND = xmlReport.GetAttribute("Индекс");
                        }

                        if (XmlReportVersion == null)
                            XmlReportVersion = xmlReport.GetAttribute("ВерсФорм");
                        if (XmlSchemaPeriod == null)
                            XmlSchemaPeriod = xmlReport.GetAttribute("Период");
                        if (XmlSchemaYear == null)
                            XmlSchemaYear = xmlReport.GetAttribute("ОтчетГод");
                    }
                }
            }

            // Drops the directory and extension, so "dir/Name.xsd" becomes "Name".
            if (XmlSchemaName != null)
                XmlSchemaName = Path.GetFileNameWithoutExtension(XmlSchemaName.Trim());

            // Placeholder text is set before the lookup; the two description fields are replaced
            // only if a catalogue row matches.
            if (XmlSchemaPeriod == null) XmlSchemaPeriod = "Неизвестно";
            if (XmlSchemaYear == null) XmlSchemaYear = "Неизвестно";
            if (XmlSchemaDescription == null) XmlSchemaDescription = "Неизвестно";
            if (XmlSchemaFullDescription == null) XmlSchemaFullDescription = "Неизвестно";

            string pathToSchemasDB = _settings.SchemasPath;

            // Without both a code and a version no query runs, XmlSchemaString stays null, and so
            // XmlSchema is never set.
            if (XmlSchemaKND != null && XmlReportVersion != null)
            {
                try
                {

                    // The catalogue path comes from the application base directory, not from the
                    // SchemasPath setting.
                    string conn =
                        $"Data Source={Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data/SchemasInfo.db")}";
                    using (SQLiteConnection connection =
                            new SQLiteConnection(conn))
                    {
                        connection.Open();
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText =
                                @"select SCHMXSD, NAIM, PERPRIM 
                               from SPPFD
                               where KOD = @knd and NOMVER = @version";
                            command.CommandType = System.Data.CommandType.Text;
                            command.Parameters.AddWithValue("@knd", XmlSchemaKND);
                            command.Parameters.AddWithValue("@version", XmlReportVersion);
                            using var reader = command.ExecuteReader();
                            while (reader.Read())
                            {
                                _fileNames.Add(Convert.ToString(reader["SCHMXSD"]));
                                _fileNames.Add(Convert.ToString(reader["NAIM"]));
                                _fileNames.Add(Convert.ToString(reader["PERPRIM"]));
                            }
                        }
                        if (_fileNames.Count > 0)
                        {
                            XmlSchemaName = _fileNames[0];
                            XmlSchemaDescription = _fileNames[1];
                            // The full description is NAIM and PERPRIM on two lines.
                            XmlSchemaFullDescription = _fileNames[1] + Environment.NewLine + _fileNames[2];
                        }
                        // The name here comes from the catalogue row if one matched, otherwise
                        // from noNamespaceSchemaLocation.
                        if (XmlSchemaName != null)
                        {
                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText =
                                    "select XSD from SCHEMAS where NAIM = @name";
                                command.CommandType = System.Data.CommandType.Text;
                                command.Parameters.AddWithValue("@name", XmlSchemaName);
                                using var reader = command.ExecuteReader();
                                while (reader.Read())
                                {
                                    _xsdList.Add(Convert.ToString(reader["XSD"]));
                                }
                            }
                        }
                    }
                }
                catch (SqlCeException ex)
                {
                    // Each error message is written to the console, and FindSchema then continues
                    // with whatever values it has already gathered.
                    foreach (var sqlErr in ex.Errors)
                    {
                        Console.WriteLine(((SqlCeError)sqlErr).Message);
                    }
                }
                catch (SQLiteException ex)
                {
                    // The catalogue cannot be read: the schema stays unfound.
                    Console.WriteLine(ex.Message);
                }
            }

            if (_xsdList.Count > 0)
            {
                foreach (string s in _xsdList)
                {
                    // Fragments are joined with no separator; for example, rows "A" and "B" give
                    // "AB".
                    this.XmlSchemaString += s;
                }
            }

            // Bytes are produced only when both a schema name and XSD text exist. Otherwise
            // XmlSchema stays null, which callers see as no schema found.
            if (XmlSchema == null || XmlSchema.Length == 0)
            {
                if (XmlSchemaName != null && XmlSchemaString != null)
                    XmlSchema = Encoding.GetEncoding(1251).GetBytes(XmlSchemaString);
            }

        }
    }

    internal class XmlSchemaFinderSettings
    {
        public string SchemasPath { get; set; }
    }

    public static class XmlSchemaService
    {
        /// <summary>
        /// A new finder is built on each call, so its lists start empty. The passed reader is read
        /// through to its end.
        /// </summary>
        public static IXmlSchemaInfo GetXmlSchemaInfoFor(XmlTextReader pInputXml, string directoriesPath)
        {
            var service = new XmlSchemaFinder(new XmlSchemaFinderSettings
            {
                SchemasPath = directoriesPath
            });

            service.FindSchema(pInputXml);

            return service;
        }
    }
}
