/*
 * Saves validation protocols to disk. A protocol is written either as the raw XML built by
 * VProtocolGenerator or as HTML made by running XML through an XSLT stylesheet with
 * TransformService. File names come from resource patterns filled with the input file's name,
 * which is transliterated for HTML, and an existing file of the same name is overwritten. The HTML
 * methods return the full path they wrote. The second HTML method converts an XML protocol already
 * on disk and deletes that file afterwards.
 */
using Mellano.ControlModule.Services.Protocol;
using Mellano.VSAX3.Contract.Xml.Schema;
using Mellano.VSAX3.BL.Xsl;
using System;
using System.IO;
using System.Xml.Xsl;

namespace Mellano.ControlModule.Services
{
    public static class ProtocolService
    {
		public static void WriteProtocolToFile(IVResult result, string path, string inputname, string sXmlType)
		{
			// inputname goes into the resource pattern untransliterated, unlike the HTML overloads
			// below.
			string fileName = string.Format(Mellano.ControlModule.Properties.Resources.ProtocolPattern, inputname);
			string protocolPath = Path.Combine(path, fileName);
			using (MemoryStream memoryStream = VProtocolGenerator.CreateVProtocolFrom(result, inputname, System.Text.Encoding.UTF8, sXmlType))
			{
				// FileMode.Create replaces an existing protocol of the same name.
				using (FileStream fileStream = new FileStream(protocolPath, FileMode.Create, FileAccess.Write))
				{
					memoryStream.CopyTo(fileStream);
				}
			}
		}
		/// <summary>
		/// Works the same as the overload above, but the protocol holds one free-text message
		/// instead of a validator's error list.
		/// </summary>
		public static void WriteProtocolToFile(string result, string path, string inputname, string sXmlType)
		{
			string fileName = string.Format(Mellano.ControlModule.Properties.Resources.ProtocolPattern, inputname);
			string protocolPath = Path.Combine(path, fileName);
			using (MemoryStream memoryStream = VProtocolGenerator.CreateVProtocolFrom(result, inputname, System.Text.Encoding.UTF8, sXmlType))
			{
				using (FileStream fileStream = new FileStream(protocolPath, FileMode.Create, FileAccess.Write))
				{
					memoryStream.CopyTo(fileStream);
				}
			}
		}

		public static string WriteProtocolToHTML(IVResult result, string path,string inputName, string sXmlType)
        {
            // The input name is passed through Translit.TranslitFileName before filling the
            // pattern, so the HTML file name differs from the XML one built from the same input.
            string fileName = string.Format(Mellano.ControlModule.Properties.Resources.ProtocolHTMLPattern, Translit.TranslitFileName(inputName));
            string protocolPath = Path.Combine(path, fileName);
            MemoryStream htmlStream;
            // The stylesheet is read from Content under the application base directory on every
            // call; if it is missing, ReadAllBytes throws before anything is written.
            using (MemoryStream xslFileStream = new MemoryStream(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content/Протокол.xsl"))))
            {
                using (MemoryStream vProtocolStream = VProtocolGenerator.CreateVProtocolFrom(result, inputName, System.Text.Encoding.UTF8, sXmlType))
                {
                    // Default XsltSettings leave the document() function and embedded script
                    // disabled during the transform.
                    htmlStream = TransformService.Transform(vProtocolStream, xslFileStream, new XsltSettings());
                }
            }
            // Position is set to 0 so CopyTo starts at the beginning whatever position Transform
            // left.
            htmlStream.Position = 0;
            using (FileStream fileStream = new FileStream(protocolPath, FileMode.Create, FileAccess.Write))
            {
                htmlStream.CopyTo(fileStream);
            }

            return protocolPath;
        }

        /// <summary>
        /// Here result is the path of an XML protocol already on disk, and xslName is a stylesheet
        /// path relative to the application base directory, not a file type as in the overload
        /// above.
        /// </summary>
        public static string WriteProtocolToHTML(string result, string path,string inputName,string xslName)
        {
            string fileName = string.Format(Mellano.ControlModule.Properties.Resources.ProtocolHTMLPattern, Translit.TranslitFileName(inputName));
            string protocolPath = Path.Combine(path, fileName);
            MemoryStream htmlStream;
            using (MemoryStream xslFileStream = new MemoryStream(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xslName ))))
            {
                using (MemoryStream vProtocolStream = new MemoryStream(File.ReadAllBytes(result)))
                {
                    htmlStream = TransformService.Transform(vProtocolStream, xslFileStream, new XsltSettings());
                }
            }
            htmlStream.Position = 0;
            using (FileStream fileStream = new FileStream(protocolPath, FileMode.Create, FileAccess.Write))
            {
                htmlStream.CopyTo(fileStream);
            }
            // The source XML is deleted only after the HTML has been written; if reading,
            // transforming or writing throws first, the source stays in place.
            if (File.Exists(result))
            {
                File.Delete(result);
            }

            return protocolPath;
        }
    }
}
