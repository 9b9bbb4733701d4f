using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Avalonia.Headless.XUnit;
using ControleModule.Views;
using Xunit;

namespace ControleModule.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// Declared in windows-1251 like the catalogue's schemas; files written from it need that
        /// encoding and so the code-page provider.
        /// </summary>
        private const string Schema =
            "<?xml version=\"1.0\" encoding=\"windows-1251\"?>" +
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Файл\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"Документ\"><xs:complexType><xs:sequence><xs:element name=\"Сумма\" type=\"xs:decimal\"/></xs:sequence>" +
            "<xs:attribute name=\"КНД\"/><xs:attribute name=\"ОтчетГод\" type=\"xs:gYear\"/></xs:complexType></xs:element>" +
            "</xs:sequence><xs:attribute name=\"ВерсФорм\"/></xs:complexType></xs:element></xs:schema>";

        private static readonly string Dir = Directory.CreateTempSubdirectory("validation").FullName;

        /// <summary>
        /// A static constructor, so the provider is registered before any test in the class uses
        /// code page 1251.
        /// </summary>
        static ValidationTests()
        {
            // The catalogue's schemas are in windows-1251.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>A report of the form knd with two errors against Schema: its year and its sum.</summary>
        private static string Report(string name, string knd)
        {
            // ОтчетГод is not a gYear and Сумма is not a decimal, so the protocol has exactly two
            // errors.
            string path = Path.Combine(Dir, name + ".xml");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Файл ВерсФорм=\"5.01\">" +
                $"<Документ КНД=\"{knd}\" ОтчетГод=\"двадцать\"><Сумма>сто</Сумма></Документ></Файл>");
            return path;
        }

        /// <summary>Runs the check as its button does and waits for the protocol in the panel.</summary>
        private static string Validate(MainWindow window)
        {
            TestApp.Click(window.button4ValidateFile);
            // Waits for both text in the panel and the button enabled again, so the check is known
            // to have ended.
            Assert.True(TestApp.Pump(() => !string.IsNullOrEmpty(window.webBrowser4Protocol.Text) && window.button4ValidateFile.IsEnabled));
            return window.webBrowser4Protocol.Text;
        }

        [AvaloniaFact]
        public void ReportIsCheckedAgainstItsCatalogueSchemaEvenAfterASchemaChosenByHand()
        {
            TestApp.AddToCatalogue("1151113", "NO_VALID_1", "Декларация", Schema);
            string other = Path.Combine(Dir, "NO_DRUGOY_1.xsd");
            // Its root is Отчет, so a report whose root is Файл fails with 'not declared' against
            // it.
            File.WriteAllText(other, Schema.Replace("\"Файл\"", "\"Отчет\""), Encoding.GetEncoding(1251));
            string folder = Path.Combine(Dir, "Проверка");
            var window = new MainWindow();
            window.textBox4ChooseProtocol.Text = folder;
            try
            {
                // A report the catalogue lacks, checked against a schema chosen by hand.
                Picker.Files = new[] { Report("NO_DRUGOY_0001", "1151114") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => window.button4ChooseTestXsd.IsEnabled));
                Picker.Files = new[] { other };
                TestApp.Click(window.button4ChooseTestXsd);
                Assert.True(TestApp.Pump(() => window.xsd_path == other));
                Assert.Contains("The 'Файл' element is not declared", Validate(window));

                // Then a report whose schema the catalogue has.
                Picker.Files = new[] { Report("NO_VALID_0002", "1151113") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => window.label4KND.Content as string == "1151113"));
                string html = Validate(window);
                // The XML protocol is named Protocol_ plus the report's file name without its
                // extension.
                var xml = XElement.Load(Path.Combine(folder, "Protocol_NO_VALID_0002.xml"));
                Assert.Equal("2", xml.Attribute("КолОш").Value);
                Assert.Equal(new[] { "/Файл/Документ/@ОтчетГод", "/Файл/Документ/Сумма" }, xml.Elements("СвПоОшибке").Select(e => e.Attribute("ПолОшЭл").Value));
                Assert.Equal(new[] { "двадцать", "сто" }, xml.Elements("СвПоОшибке").Select(e => e.Attribute("ЗнЭлем").Value));
                Assert.Equal(2, Regex.Matches(html, "<td>/Файл/Документ/").Count);
            }
            finally
            {
                Picker.Files = Array.Empty<string>();
                TestApp.RemoveFromCatalogue("1151113", "NO_VALID_1");
            }
        }

        [AvaloniaFact]
        public void SchemaPathTypedByHandThatDoesNotExistIsReportedAndNothingRuns()
        {
            var window = new MainWindow();
            window.xml = Report("NO_NET_0003", "1151115");
            window.TextBox4ChooseTestXsd.Text = Path.Combine(Dir, "нет.xsd");
            int before = TestApp.Opened.Count;
            TestApp.Click(window.button4ValidateFile);
            Assert.Contains(TestApp.MessagesOpenedSince(before), m => m.Contains("нет.xsd"));
            // No validation thread is started when the schema path does not exist.
            Assert.Null(window.ValidationThread);
        }

        [Fact]
        public void EveryMessageOfOneCheckIsCollectedOnceEvenTheLast()
        {
            string xsd = Path.Combine(Dir, "ref.xsd");
            File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"a\"><xs:complexType>" +
                "<xs:attribute name=\"r\" type=\"xs:IDREF\"/><xs:attribute name=\"y\" type=\"xs:gYear\"/></xs:complexType></xs:element></xs:schema>");
            string bad = Path.Combine(Dir, "bad.xml"), good = Path.Combine(Dir, "good.xml");
            // Three faults: an IDREF with no matching ID, a bad gYear and an undeclared attribute
            // z.
            File.WriteAllText(bad, "<a r=\"missing\" y=\"x\" z=\"1\"/>");
            File.WriteAllText(good, "<a/>");

            // Two messages come from reading the element, the last from the end of the document.
            string errors = Mellano.ControlModule.Services.ValidatingService.ValidateAllXML_FromXSD(xsd, bad);
            Assert.Contains("'y'", errors);
            Assert.Contains("'z'", errors);
            Assert.Contains("'missing'", errors);
            // A valid document gives an empty string, not null.
            Assert.Equal("", Mellano.ControlModule.Services.ValidatingService.ValidateAllXML_FromXSD(xsd, good));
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
            // A typed path is taken only once its text change has been handled, hence the pump.
            Assert.True(TestApp.Pump(() => window.xsd_path == xsd));

            Assert.Contains("Unexpected end of file", Validate(window));
            // The Cyrillic file name is transliterated in the protocol's name, e.g. Отчёт_битый
            // gives Otchyot_bityy.
            Assert.Contains("Unexpected end of file", File.ReadAllText(Path.Combine(folder, "Protocol_Otchyot_bityy.html")));
            // The stylesheet Протокол.xsl must be written into the same folder as the protocol.
            Assert.True(File.Exists(Path.Combine(folder, "Протокол.xsl")));
            // The schema box is cleared after the check.
            Assert.Equal("", window.TextBox4ChooseTestXsd.Text);
        }
    }
}
