/*
 * Validates XML files against XSD schemas, mostly by passing a configured
 * MellanoXmlValidatorSettings to MellanoXmlValidator and returning its IVResult. The three
 * Validate overloads differ in where the schema comes from: bytes in memory, a path, or a path
 * whose folder also becomes the process's current directory before CreateSettings builds the
 * schema set. ValidateAllXML_FromXSD uses a plain validating XmlReader instead. It gathers
 * messages through the static ValidationError field, which the event handler fills and the read
 * loop drains. Generic helpers write objects to a file and read them from a string with
 * XmlSerializer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Mellano.VSAX3.Contract.Xml.Schema;
using Mellano.VSAX3.Contract.Xml.Schema.Schematron.Extensions;
using Mellano.VSAX3.BF.Xml.Schema.Schematron.Extensions;
using System.Net;

namespace Mellano.ControlModule.Services
{
    class ValidatingService
    {
        /// <summary>
        /// A single buffer shared by every caller and thread; SettingsValidationEventHandler
        /// appends to it, and ValidateAllXML_FromXSD empties it as it reads.
        /// </summary>
        public static string ValidationError;
       

        
        /// <summary>
        /// xml is a path or URI rather than XML text, because it goes to new Uri; it and any
        /// non-empty directories value must be absolute, or the Uri constructor throws
        /// UriFormatException.
        /// </summary>
        public static IVResult Validate(string xml, byte[] xsd, EValidateType type, ushort errs, string directories)
        {
            MellanoXmlValidatorSettings setting = new MellanoXmlValidatorSettings();
            var dirsCheck = !string.IsNullOrEmpty(directories);
            if (!string.IsNullOrEmpty(directories))
            {
                // DirsCheck and DataDirectory are set only when directories is non-empty;
                // otherwise they keep the settings class's defaults.
                setting = new MellanoXmlValidatorSettings
                {
                    ValidatingType = type,
                    ErrorsLimit = errs,
                    Settings = new XmlReaderSettings(),
                    DirsCheck = dirsCheck,
                    DataDirectory = new Uri(directories),
                    ShouldCancel = () => false
                };
            }
            else
            {
                setting = new MellanoXmlValidatorSettings
                {
                    ValidatingType = type,
                    ErrorsLimit = errs,
                    Settings = new XmlReaderSettings(),
                    ShouldCancel = () => false
                };
            }

            var xs = new XmlSchemaSet() { XmlResolver = new XmlUrlResolver() };
            using (var xsdMemoryStream = new MemoryStream(xsd))
            {
                // A null namespace makes Add take the target namespace from the schema itself.
                xs.Add(null, new XmlTextReader(xsdMemoryStream));
            }
            // Compile throws XmlSchemaException for an invalid schema, before any XML is read.
            xs.Compile();

            setting.Settings.ValidationType = ValidationType.Schema;
            setting.Settings.Schemas = xs;
            setting.SeverityType = EXmlSeverityType.None;
            var validator = new MellanoXmlValidator(setting);
            var result = validator.Validate(new Uri(xml));
            return result;

        }
		/// <summary>
		/// Works the same as the overload above, except that the schema is loaded from the path
		/// xsd_path, so its includes and imports resolve against that file's location.
		/// </summary>
		public static IVResult Validate(string xml, byte[] xsd, EValidateType type, ushort errs, string directories, string xsd_path)
		{
			MellanoXmlValidatorSettings setting = new MellanoXmlValidatorSettings();
			var dirsCheck = !string.IsNullOrEmpty(directories);
			if (!string.IsNullOrEmpty(directories))
			{
				setting = new MellanoXmlValidatorSettings
				{
					ValidatingType = type,
					ErrorsLimit = errs,
					Settings = new XmlReaderSettings(),
					DirsCheck = dirsCheck,
					DataDirectory = new Uri(directories),
					ShouldCancel = () => false
				};
			}
			else
			{
				setting = new MellanoXmlValidatorSettings
				{
					ValidatingType = type,
					ErrorsLimit = errs,
					Settings = new XmlReaderSettings(),
					ShouldCancel = () => false
				};
			}

			var xs = new XmlSchemaSet() { XmlResolver = new XmlUrlResolver() };
			xs.Add(null, xsd_path);
			xs.Compile();

			setting.Settings.ValidationType = ValidationType.Schema;
			setting.Settings.Schemas = xs;
			setting.SeverityType = EXmlSeverityType.None;
			var validator = new MellanoXmlValidator(setting);
			var result = validator.Validate(new Uri(xml));
			return result;

		}

		public static IVResult Validate(string xml, string xsd, EValidateType type, ushort errs, string directories, string elementName = "", int elementNum = 0)

        {

            #region Настройки

            // Changes the current directory of the whole process. The change persists after return
            // and affects every later relative path, including the default names in
            // ValidateAllXML_FromXSD. A bare file name gives an empty directory name, and
            // SetCurrentDirectory throws on it.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(xsd));

            var setting = CreateSettings(xsd, type, errs, directories, elementName, elementNum);

            #endregion

            var validator = new MellanoXmlValidator(setting);

            IVResult result = validator.Validate(new Uri(xml));

            return result;

        }

        private static MellanoXmlValidatorSettings CreateSettings(string xsd, EValidateType type, ushort errs, string directories, string elementName = "", int elementNum = 0)
        {
            MellanoXmlValidatorSettings setting = new MellanoXmlValidatorSettings();
            var dirsCheck = !string.IsNullOrEmpty(directories);
            if (!string.IsNullOrEmpty(directories))
            {
                setting = new MellanoXmlValidatorSettings
                {
                    ValidatingType = type,
                    ErrorsLimit = errs,
                    Settings = new XmlReaderSettings(),
                    DirsCheck = dirsCheck,
                    DataDirectory = new Uri(directories),
                    ShouldCancel = () => false
                };
            }
            else
            {
                setting = new MellanoXmlValidatorSettings
                {
                    ValidatingType = type,
                    ErrorsLimit = errs,
                    Settings = new XmlReaderSettings(),
                    ShouldCancel = () => false
                };
            }
            var xs = new XmlSchemaSet() { XmlResolver = new XmlUrlResolver() };
            using (var reader = new XmlTextReader(xsd))
            {
                var includeSchema = new XmlSchema();
                // The schema is parsed here only to read its TargetNamespace for the first Add;
                // both come from the same file, so they agree, and the value is null for a schema
                // without a namespace.
                var schema = XmlSchema.Read(reader, null);
                var include = new XmlSchemaInclude { Schema = schema };
                includeSchema.Includes.Add(include);
                xs.Add(schema.TargetNamespace, xsd);
                xs.Add(null, xsd);
                xs.Compile();
                setting.Settings.ValidationType = ValidationType.Schema;
                setting.Settings.Schemas = xs;
                setting.SeverityType = EXmlSeverityType.None;

                setting.ElementName = elementName;
                setting.ElementNum = elementNum;
            }

            return setting;
        }


		/// <summary>
		/// Both default names are relative, so they resolve against the current directory. The
		/// result is an empty string for a valid file; otherwise it is every message joined with no
		/// separator, so two failing elements give their two messages back to back.
		/// </summary>
		public static string ValidateAllXML_FromXSD(string XSDFileName = "xsd", string XMLFileName = "xml")
        {
            string errors = "";
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas.Add(null, XSDFileName);
            settings.ValidationType = ValidationType.Schema;
            // With a handler attached, schema errors go to the handler instead of being thrown, so
            // the loop reads to the end; XML that is not well formed still throws XmlException.
            settings.ValidationEventHandler += new ValidationEventHandler(SettingsValidationEventHandler);

            using XmlReader validatingReader = XmlReader.Create(XMLFileName, settings);
            while (validatingReader.Read())
            {
                // The handler appends, so every message raised during one Read is caught after it.
                if (ValidationError != "" && ValidationError != null)
                {
                    errors = errors + ValidationError;
                    ValidationError = "";
                }
            }
            // Messages raised by the last Read, which ends the loop.
            errors = errors + ValidationError;
            ValidationError = "";
            validatingReader.Close();
            return errors;
        }
        
        /// <summary>
        /// StreamWriter(FileName) creates or overwrites the file as UTF-8; with Namespaces null,
        /// XmlSerializer adds its default xsi and xsd namespace declarations.
        /// </summary>
        public static void AllSerializeToXML<T>(T Response, XmlSerializerNamespaces Namespaces = null, string FileName = "D:\\projects\\2019-10-21 Схема c Include\\_КНД_1150058_20_V8_21_1_0_1_14_test_-без инклудов_12.xml")
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using TextWriter writer = new StreamWriter(FileName);
            serializer.Serialize(writer, Response, Namespaces);
            writer.Close();
        }

        /// <summary>
        /// Null gives default(T), which is null for reference types, and an empty string gives a
        /// new instance from T's parameterless constructor. Any other text must deserialize to T;
        /// whitespace or malformed XML makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static T AllDeserializeFromXML<T>(string xml)
        {
            if (xml == null)
                return default(T);
            if (xml == string.Empty)
                return (T)Activator.CreateInstance(typeof(T));

            StringReader reader = new StringReader(xml);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(reader);
        }
        
        // Display any validation errors.
        private static void SettingsValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Warnings and errors both land in ValidationError as bare messages; only the console
            // line carries the WARNING or ERROR prefix, so the returned text cannot tell them
            // apart.
            if (e.Severity == XmlSeverityType.Warning)
            {
                Console.Write("WARNING: ");
                Console.WriteLine(e.Message);
                ValidationError += e.Message;
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                Console.Write("ERROR: ");
                Console.WriteLine(e.Message);
                ValidationError += e.Message;
            }
        }
        
        
    }

}
