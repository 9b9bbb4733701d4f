using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using ControleModule.Views;
using Mellano.ControlModule.Properties;
using Mellano.ControlModule.Services;
using Mellano.VSAX3.Contract.Xml.Schema;
using Xunit;

namespace ControleModule.Tests
{
    public class ValidationTests
    {
        private const string Schema =
            "<?xml version=\"1.0\" encoding=\"windows-1251\"?>" +
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Файл\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"Документ\"><xs:complexType><xs:sequence><xs:element name=\"Сумма\" type=\"xs:decimal\"/></xs:sequence>" +
            "<xs:attribute name=\"ОтчетГод\" type=\"xs:gYear\"/></xs:complexType></xs:element>" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        private static readonly string Dir = Directory.CreateTempSubdirectory("validation").FullName;

        static ValidationTests()
        {
            // The catalogue's schemas are in windows-1251.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        private static string Report(string name, string year, string sum)
        {
            string path = Path.Combine(Dir, name + ".xml");
            File.WriteAllText(path, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Файл><Документ ОтчетГод=\"{year}\"><Сумма>{sum}</Сумма></Документ></Файл>");
            return path;
        }

        /// <summary>Checks a report against the catalogue's schema bytes and writes both protocols, as the worker does.</summary>
        private static (XElement xml, string html) Check(string report, string folder)
        {
            string directories = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Resources.AppDataDir);
            string name = Path.GetFileNameWithoutExtension(report);
            IVResult result = ValidatingService.Validate(report, Encoding.GetEncoding(1251).GetBytes(Schema), EValidateType.VSAX3, 0, directories);
            string uri = ProtocolService.WriteProtocolToHTML(result, folder, name, "Декларация");
            ProtocolService.WriteProtocolToFile(result, folder, name, "Декларация");
            return (XElement.Load(Path.Combine(folder, $"Protocol_{name}.xml")), File.ReadAllText(uri));
        }

        [Fact]
        public void ProtocolCountsTheSchemaErrorsAndListsEachInTheHtml()
        {
            var (xml, html) = Check(Report("NO_ERR", "двадцать", "сто"), Dir);
            Assert.Equal("2", xml.Attribute("КолОш").Value);
            Assert.Equal(new[] { "/Файл/Документ/@ОтчетГод", "/Файл/Документ/Сумма" }, xml.Elements("СвПоОшибке").Select(e => e.Attribute("ПолОшЭл").Value));
            Assert.Equal(new[] { "двадцать", "сто" }, xml.Elements("СвПоОшибке").Select(e => e.Attribute("ЗнЭлем").Value));
            Assert.Equal(2, Regex.Matches(html, "<td>/Файл/Документ/").Count);

            (xml, html) = Check(Report("NO_OK", "2026", "100.50"), Dir);
            Assert.Equal("0", xml.Attribute("КолОш").Value);
            Assert.Empty(xml.Elements("СвПоОшибке"));
            Assert.DoesNotContain("<td>/Файл", html);
        }

        [AvaloniaFact]
        public void BrokenReportWithACyrillicNameGetsAProtocolWithTheParsersMessage()
        {
            string xsd = Path.Combine(Dir, "NO_TEST.xsd");
            File.WriteAllText(xsd, Schema, Encoding.GetEncoding(1251));
            string folder = Path.Combine(Dir, "Протоколы");
            var window = new MainWindow();
            window.xml = Path.Combine(Dir, "Отчёт_битый.xml");
            File.WriteAllText(window.xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Файл><Документ>");
            window.textBox4ChooseProtocol.Text = folder;
            window.TextBox4ChooseTestXsd.Text = xsd;
            Assert.True(TestApp.Pump(() => window.xsd_path == xsd));

            window.button4ValidateFile.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            string html = Path.Combine(folder, "Protocol_Otchyot_bityy.html");
            Assert.True(TestApp.Pump(() => !string.IsNullOrEmpty(window.webBrowser4Protocol.Text) && window.button4ValidateFile.IsEnabled));
            Assert.Contains("Unexpected end of file", File.ReadAllText(html));
            Assert.Contains("Unexpected end of file", window.webBrowser4Protocol.Text);
            Assert.True(File.Exists(Path.Combine(folder, "Протокол.xsl")));
            Assert.Equal("", window.TextBox4ChooseTestXsd.Text);
        }
    }
}
