/*
 * Builds the XML protocol of a validation run in memory as a Файл root element. The root is
 * stamped with the program name, the assembly version from AssemblyInfoHelper, the current time,
 * and the processed file's name and type. Errors go in as child elements whose message text sits
 * in CDATA, under a stylesheet instruction that names Протокол.xsl. One overload takes a validator
 * result and the other a single message string. Both return a rewound MemoryStream that the caller
 * reads and disposes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Mellano.ControlModule.Properties;

namespace Mellano.ControlModule.Services.Protocol
{
	public class VProtocolGenerator
	{
		/// <summary>
		/// Writes one СвПоОшибке element for each entry in input.Errors after recording their count
		/// in КолОш; with zero errors, Файл has only its attributes.
		/// </summary>
		public static MemoryStream CreateVProtocolFrom (Mellano.VSAX3.Contract.Xml.Schema.IVResult input, string sXmlFileName, Encoding encoding, string sXmlType)
		{
			DateTime now = DateTime.Now;
			MemoryStream result = new MemoryStream();
			// CloseOutput false keeps result open when the using block disposes the writer;
			// without it, the returned stream would already be closed.
			XmlWriterSettings settings = new XmlWriterSettings
			{
				CloseOutput = false,
				Indent = true,
				Encoding = encoding
			};
			using (XmlWriter xmlWriter = XmlWriter.Create(result, settings))
			{
				// The href is relative, so a viewer looks for Протокол.xsl beside the saved
				// protocol file.
				xmlWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"Протокол.xsl\"");
				xmlWriter.WriteStartElement("Файл");
				xmlWriter.WriteAttributeString("НаимПрог", "Налогоплательщик контроль");
				xmlWriter.WriteAttributeString("ВерсПрог", AssemblyInfoHelper.AssemblyVersion);
				// DateTime.Now is already local, so ToLocalTime leaves it unchanged; ToString
				// formats it by the current culture, so the text differs between machines with
				// different settings.
				xmlWriter.WriteAttributeString("ДатаВремя", now.ToLocalTime().ToString());
				xmlWriter.WriteAttributeString("ИмяОбрабФайла", sXmlFileName);
				xmlWriter.WriteAttributeString("ТипОбрабФайла", sXmlType);
				xmlWriter.WriteAttributeString("КолОш", input.Errors.Count.ToString());
				if (input.Errors.Count != 0)
				{
					foreach (Mellano.VSAX3.Contract.Xml.Schema.Schematron.Extensions.IVError current in input.Errors)
					{
						xmlWriter.WriteStartElement("СвПоОшибке");
						xmlWriter.WriteAttributeString("КодСерьезн", current.CriticalCode);
						xmlWriter.WriteAttributeString("КодОшибки", current.ErrorCode);
						xmlWriter.WriteAttributeString("ПолОшЭл", current.XPath);
						xmlWriter.WriteAttributeString("ЗнЭлем", current.Value);
						xmlWriter.WriteAttributeString("ИдДокНаим", current.IdDocName);
						xmlWriter.WriteAttributeString("ИдДокЗнач", current.IdDocValue);
						xmlWriter.WriteStartElement("ТекстОш");
						// CDATA keeps characters such as < and & in the message as written instead
						// of escaping them.
						xmlWriter.WriteCData(current.Message);
						xmlWriter.WriteEndElement();
						xmlWriter.WriteEndElement();
					}
				}
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
				xmlWriter.Flush();
				xmlWriter.Close();
			}
			// Rewinding lets the caller's CopyTo or transform read from the start instead of the
			// end.
			result.Position = 0L;
			return result;
		}

		/// <summary>
		/// Puts a single free-text message in the same layout: one СвПоОшибке with empty КодОшибки,
		/// ПолОшЭл and ЗнЭлем, and with no КолОш, КодСерьезн or document-id attributes.
		/// </summary>
		public static MemoryStream CreateVProtocolFrom(string input, string sXmlFileName, Encoding encoding, string sXmlType)
		{
			DateTime now = DateTime.Now;
			MemoryStream result = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings
			{
				CloseOutput = false,
				Indent = true,
				Encoding = encoding
			};
			using (XmlWriter xmlWriter = XmlWriter.Create(result, settings))
			{
				xmlWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"Протокол.xsl\"");
				xmlWriter.WriteStartElement("Файл");
				xmlWriter.WriteAttributeString("НаимПрог", "Налогоплательщик контроль");
				xmlWriter.WriteAttributeString("ВерсПрог", AssemblyInfoHelper.AssemblyVersion);
				xmlWriter.WriteAttributeString("ДатаВремя", now.ToLocalTime().ToString());
				xmlWriter.WriteAttributeString("ИмяОбрабФайла", sXmlFileName);
				xmlWriter.WriteAttributeString("ТипОбрабФайла", sXmlType);
				xmlWriter.WriteStartElement("СвПоОшибке");
				xmlWriter.WriteAttributeString("КодОшибки", "");
				xmlWriter.WriteAttributeString("ПолОшЭл", "");
				xmlWriter.WriteAttributeString("ЗнЭлем", "");
				xmlWriter.WriteStartElement("ТекстОш");
				xmlWriter.WriteCData(input);
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
				xmlWriter.Flush();
				xmlWriter.Close();
			}
			result.Position = 0L;
			return result;
		}
	}
}
