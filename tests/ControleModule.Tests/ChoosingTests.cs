/*
 * Drives MainWindow as a user would, without showing it. A test first puts paths in Picker.Files,
 * which answers the window's file picker, then clicks a button, and TestApp.Pump runs the UI until
 * a condition holds. TestApp.MessagesOpenedSince(before) gathers the message windows opened after
 * a count taken just before the click, so each step checks only its own messages. Picker.Files and
 * the catalogue database are shared state, so each test puts them back in its finally block.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Avalonia.Headless.XUnit;
using ControleModule.Views;
using Xunit;

namespace ControleModule.Tests
{
    /// <summary>
    /// Choosing a report, its schema and the protocol folder. The windows are not shown, so the
    /// licence check at Loaded does not run: the tests begin at the job behind it.
    /// </summary>
    public class ChoosingTests
    {
        /// <summary>
        /// Created once for the class; the reports and schemas written here are left in place after
        /// the tests.
        /// </summary>
        private static readonly string Dir = Directory.CreateTempSubdirectory("choosing").FullName;
        /// <summary>
        /// The catalogue database beside the test binaries; the first test moves it aside and
        /// restores it.
        /// </summary>
        private static readonly string CatalogueFile = Path.Combine(AppContext.BaseDirectory, "App_Data/SchemasInfo.db");

        /// <summary>
        /// Writes a minimal report with ИдФайл set to the name and a Документ carrying the form
        /// code, period 21 and year 2026; the first test expects period 21 to show as "1 квартал".
        /// </summary>
        private static string Report(string name, string knd) =>
            WriteFile(name, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Файл ИдФайл=\"{name}\" ВерсФорм=\"5.01\">" +
                $"<Документ КНД=\"{knd}\" Период=\"21\" ОтчетГод=\"2026\"/></Файл>");

        private static string WriteFile(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [AvaloniaFact]
        public void ReportWithACatalogueRowFillsTheLabelsAndOneWithoutAsksForASchema()
        {
            // Ninety letters, more than the label shows: it keeps the first 76 and adds "...", 79
            // characters in all.
            string name = new string('Н', 90);
            // Gives form code 1151111 with prefix NO_TEST_1 an empty schema; the finally block
            // removes the row even when an assert fails.
            TestApp.AddToCatalogue("1151111", "NO_TEST_1", name, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"/>");
            try
            {
                var window = new MainWindow();
                Picker.Files = new[] { Report("NO_TEST_1.xml", "1151111") };
                TestApp.Click(window.button4ChooseTestXml);
                // The choice is finished once the KND label shows the report's code, so the
                // asserts after this see the filled labels.
                Assert.True(TestApp.Pump(() => window.label4KND.Content as string == "1151111"));
                Assert.Equal(name.Substring(0, 76) + "...", window.label4Name.Text);
                Assert.Equal("1 квартал", window.label4Period.Content);
                Assert.Equal("2026", window.label4Year.Content);
                Assert.NotNull(window.xsd);
                Assert.True(window.button4ValidateFile.IsEnabled);
                // When the catalogue supplies the schema, the button for choosing one by hand
                // stays disabled.
                Assert.False(window.button4ChooseTestXsd.IsEnabled);

                int before = TestApp.Opened.Count;
                // Form code 1151112 has no catalogue row, so this report gets no schema and the
                // manual choice is enabled.
                Picker.Files = new[] { Report("NO_TEST_2.xml", "1151112") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => TestApp.MessagesOpenedSince(before).Contains("Схема не найдена")));
                Assert.Null(window.xsd);
                Assert.True(window.button4ChooseTestXsd.IsEnabled);
                Assert.True(window.TextBox4ChooseTestXsd.IsEnabled);

                before = TestApp.Opened.Count;
                // A file that is not .xml is refused, and the report chosen before it stays
                // chosen, in both the box and the field.
                Picker.Files = new[] { WriteFile("report.txt", "") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => TestApp.MessagesOpenedSince(before).Contains("Неверный формат файла.")));
                Assert.EndsWith("NO_TEST_2.xml", window.TextBox4ChooseTestXml.Text);
                Assert.EndsWith("NO_TEST_2.xml", window.xml);

                // A report that is not well-formed is refused with the parser's message.
                before = TestApp.Opened.Count;
                // An unclosed root element, so the XML parser fails at the end of the file.
                Picker.Files = new[] { WriteFile("NO_TEST_3.xml", "<Файл>") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => TestApp.MessagesOpenedSince(before).Any(m => m.Contains("Unexpected end of file"))));
                Assert.EndsWith("NO_TEST_2.xml", window.xml);

                // Without its catalogue the program asks for a schema by hand.
                File.Move(CatalogueFile, CatalogueFile + ".aside");
                // This is the same report that found its row at the start; with the database moved
                // aside it gets no schema.
                before = TestApp.Opened.Count;
                Picker.Files = new[] { Report("NO_TEST_1.xml", "1151111") };
                TestApp.Click(window.button4ChooseTestXml);
                Assert.True(TestApp.Pump(() => TestApp.MessagesOpenedSince(before).Contains("Схема не найдена")));
                Assert.EndsWith("NO_TEST_1.xml", window.xml);
                Assert.True(window.button4ChooseTestXsd.IsEnabled);
            }
            finally
            {
                Picker.Files = Array.Empty<string>();
                // Runs even after a failed assert, so later tests still find the catalogue; the
                // true argument overwrites any file already there.
                if (File.Exists(CatalogueFile + ".aside")) File.Move(CatalogueFile + ".aside", CatalogueFile, true);
                TestApp.RemoveFromCatalogue("1151111", "NO_TEST_1");
            }
        }

        [AvaloniaFact]
        public void SchemaChosenByHandIsCheckedAgainstTheReportsPrefix()
        {
            // Each case pairs a schema file name with the prefix expected in the mismatch message,
            // or null when none is expected. The report's prefix is NO_RASCHSV: a schema named
            // NO_RASCHSV_1_162_00_05_01_01.xsd matches it, NO_NDS_1_999_00_05_01_01.xsd is
            // reported as NO_NDS, and schema.xsd as schema.
            var cases = new[]
            {
                ("NO_RASCHSV_1_162_00_05_01_01.xsd", null),
                ("NO_NDS_1_999_00_05_01_01.xsd", "NO_NDS"),
                ("schema.xsd", "schema"),
            };
            var window = new MainWindow();
            window.xml = Report("NO_RASCHSV_7707_7707_2026.xml", "1151111");
            try
            {
                foreach (var (xsd, prefix) in cases)
                {
                    int before = TestApp.Opened.Count;
                    // These schema files are never written; the picker only hands on their paths.
                    Picker.Files = new[] { Path.Combine(Dir, xsd) };
                    TestApp.Click(window.button4ChooseTestXsd);
                    // The box's text is the schema used once its change has been handled.
                    Assert.True(TestApp.Pump(() => window.xsd_path == Path.Combine(Dir, xsd)));
                    Assert.Equal(Path.Combine(Dir, xsd), window.TextBox4ChooseTestXsd.Text);
                    var expected = prefix == null ? Array.Empty<string>() : new[] { $"Кодовое наименование не соответствует префиксу. Файл выбранной схемы xsd - {prefix}." };
                    // Where expected is empty, this asserts that no mismatch message opened at
                    // all, not only that none has the wrong text.
                    Assert.Equal(expected, TestApp.MessagesOpenedSince(before).Where(m => m.StartsWith("Кодовое")));
                }

                // A non-.xsd choice leaves the box empty.
                Picker.Files = new[] { Path.Combine(Dir, "schema.txt") };
                TestApp.Click(window.button4ChooseTestXsd);
                Assert.True(TestApp.Pump(() => window.TextBox4ChooseTestXsd.Text == ""));
            }
            finally
            {
                Picker.Files = Array.Empty<string>();
            }
        }

        [AvaloniaFact]
        public void OpenFolderButtonCreatesAMissingFolder()
        {
            var window = new MainWindow();
            // Two levels that do not exist yet, so the click must create both of them.
            string folder = Path.Combine(Dir, "new", "Протоколы");
            window.textBox4ChooseProtocol.Text = folder;
            try
            {
                // Opening the folder may fail with a Win32Exception, wrapped or not, on a machine
                // without a program to open folders.
                TestApp.Click(window.button4OpenProtocolDir);
            }
            catch (Exception e) when (e.GetBaseException() is Win32Exception)
            {
                // No program to open folders with on this machine.
            }
            // The folder must exist even when opening it failed.
            Assert.True(Directory.Exists(folder));
        }
    }
}
