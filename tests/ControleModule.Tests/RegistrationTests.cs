/*
 * Checks the registration path on the headless platform. A main window started without a valid key
 * must show two refusal message boxes and leave five buttons disabled. The register window must
 * show a 64-character uppercase hex machine id, and on save must hand that id and the typed key
 * back through MainWindow.vm.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using ControleModule.Views;
using Mellano.ControlModule.Properties;
using Mellano.ControlModule.Registration;
using Mellano.ControlModule.Views;
using Xunit;

namespace ControleModule.Tests
{
    public class RegistrationTests
    {
        [AvaloniaFact]
        public void RefusedKeyShowsBothMessagesAndKeepsTheButtonsLocked()
        {
            // Opened collects every window of the whole run, so the count taken here lets the
            // later queries see only the boxes this test opens.
            int before = TestApp.Opened.Count;
            var window = new MainWindow();
            window.Show();
            // The first message is matched by its start and awaited with Pump, which runs queued
            // UI jobs for up to 10 s; the second is then checked by its exact text.
            Assert.True(TestApp.Pump(() => TestApp.MessagesOpenedSince(before).Any(t => t.StartsWith("Программа не зарегистрирована!"))));
            Assert.Contains("Проверьте лицензию! Ключ не подходит!", TestApp.MessagesOpenedSince(before));
            Assert.False(window.button4ChooseTestXml.IsEnabled);
            Assert.False(window.button4ChooseProtocol.IsEnabled);
            Assert.False(window.button4OpenProtocolDir.IsEnabled);
            Assert.False(window.button4ValidateFile.IsEnabled);
            Assert.False(window.button4ChooseTestXsd.IsEnabled);
        }

        [AvaloniaFact]
        public void SaveStoresTheMachineIdAndTheKeyForTheNextStart()
        {
            var register = new RegisterWindow();
            register.Show();
            // The id is read only once the window reports itself loaded.
            Assert.True(TestApp.Pump(() => register.IsLoaded));
            string id = register.PCIdTextBox.Text;
            // The id must be 64 uppercase hex characters and equal to what PCInfo computes
            // directly.
            Assert.Matches("^[0-9A-F]{64}$", id);
            Assert.Equal(id, PCInfo.GetDeviceId());

            register.KeyTextBox.Text = "AAAA-BBBB-CCCC";
            register.SaveRegButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

            RegInfoSettings.Default.Reload();
            Assert.Equal(id, MainWindow.vm.PC_Id);
            Assert.Equal("AAAA-BBBB-CCCC", MainWindow.vm.Key);
            // The tests share the settings and run one at a time, so clearing the key and id keeps
            // the tests that follow from starting with this registration.
            MainWindow.vm.Key = "";
            MainWindow.vm.PC_Id = "";
        }
    }
}
