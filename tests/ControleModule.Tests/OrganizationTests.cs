/*
 * Checks that OrganizationWindow saves the organisation's details to OrgSettings, where a fresh
 * MainViewModel reads them back, and that invalid details give a single message and leave the
 * stored value as it was. These tests read and write the user's real settings store.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using ControleModule.ViewModels;
using Mellano.ControlModule.Properties;
using Mellano.ControlModule.Views;
using Xunit;

namespace ControleModule.Tests
{
    public class OrganizationTests
    {
        /// <summary>
        /// Shows the window and waits until it has loaded before filling in a set of details that
        /// pass every check; each case below changes only one field.
        /// </summary>
        private static OrganizationWindow OpenWithValidDetails()
        {
            var window = new OrganizationWindow();
            window.Show();
            Assert.True(TestApp.Pump(() => window.IsLoaded));
            window.NaimenovanieTextBox.Text = "ООО Ромашка";
            window.INNTextBox.Text = "7701234567";
            window.NomerDogTextBox.Text = "Д-2026/15";
            window.KPPTextBox.Text = "770101001";
            window.dgDate.SelectedDate = new DateTimeOffset(new DateTime(2026, 3, 5));
            return window;
        }

        [AvaloniaFact]
        public void SavedDetailsComeBackAtTheNextStart()
        {
            var window = OpenWithValidDetails();
            window.SaveOrgButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

            // Reload reads back the stored settings, so the view model sees what was saved rather
            // than values left in memory.
            OrgSettings.Default.Reload();
            var next = new MainViewModel();
            next.LoadOrganization();
            Assert.Equal("ООО Ромашка", next.OrganizationInfo.Naimenovanie);
            Assert.Equal("7701234567", next.OrganizationInfo.INN);
            Assert.Equal("Д-2026/15", next.OrganizationInfo.NomerDog);
            Assert.Equal("770101001", next.OrganizationInfo.KPP);
            // The date is read back as text and converted, and only the day is compared.
            Assert.Equal(new DateTime(2026, 3, 5), Convert.ToDateTime(next.OrganizationInfo.DataDog).Date);

            // Saved without a date, the details are kept with none.
            window = OpenWithValidDetails();
            // A cleared date picker is saved as no date, not as a default date.
            window.dgDate.SelectedDate = null;
            window.SaveOrgButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            OrgSettings.Default.Reload();
            next.LoadOrganization();
            Assert.Null(next.OrganizationInfo.DataDog);
        }

        [AvaloniaFact]
        public void InvalidDetailsAreRefusedAndNotSaved()
        {
            var cases = new[]
            {
                ("NaimenovanieTextBox", "", "Пожалуйста, заполните название организации, ИНН и номер договора.\r\n"),
                ("NaimenovanieTextBox", "ООО", "Пожалуйста, укажите верое название организации.\r\n"),
                ("INNTextBox", "12ab", "Пожалуйста, укажите верный ИНН.\r\n"),
                ("NomerDogTextBox", "Д-1", "Пожалуйста, укажите верный номер договора.\r\n"),
            };
            foreach (var (box, text, message) in cases)
            {
                // Taken before the attempt, so the check after the failed save compares against
                // the value already stored.
                string saved = OrgSettings.Default.Organization;
                var window = OpenWithValidDetails();
                // Sets only the field under test; the other fields keep the valid values from
                // OpenWithValidDetails.
                window.FindControl<TextBox>(box).Text = text;
                int before = TestApp.Opened.Count;
                window.SaveOrgButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

                // Single asserts that exactly one message opened; every expected message ends with
                // "\r\n".
                Assert.Equal(message, TestApp.MessagesOpenedSince(before).Single());
                // A refused save leaves the window open.
                Assert.True(window.IsVisible);
                OrgSettings.Default.Reload();
                Assert.Equal(saved, OrgSettings.Default.Organization);
            }
        }
    }
}
