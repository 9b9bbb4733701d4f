/*
 * Checks that a main window loads on the headless platform with the protocol path box ending in
 * its folder name and file validation disabled, and that the about window shows version 4.31.
 */
using Avalonia.Headless.XUnit;
using ControleModule.Views;
using Xunit;

namespace ControleModule.Tests
{
    public class StartTests
    {
        [AvaloniaFact]
        public void MainWindowLoadsWithItsControls()
        {
            var window = new MainWindow();
            window.Show();
            Assert.True(TestApp.Pump(() => window.IsLoaded));
            Assert.EndsWith("Протоколы", window.textBox4ChooseProtocol.Text);
            Assert.False(window.button4ValidateFile.IsEnabled);
        }

        [AvaloniaFact]
        public void AboutShowsTheVersion()
        {
            var about = new AboutWindow();
            about.Show();
            Assert.Equal("4.31", about.VersionLabel.Content);
        }
    }
}
