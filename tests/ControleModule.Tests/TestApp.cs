using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Platform;
using Avalonia.Headless;
using Avalonia.Interactivity;
using Avalonia.Threading;
using ControleModule;
using ControleModule.Tests;
using Mellano.ControlModule.Properties;
using MsBox.Avalonia.Controls;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.ViewModels;

[assembly: AvaloniaTestApplication(typeof(TestApp))]
// The tests share the settings, the catalogue and the picker's answer.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ControleModule.Tests
{
    /// <summary>The program's App on the headless platform, with what the tests share.</summary>
    public static class TestApp
    {
        /// <summary>Every window opened since the start, message boxes included.</summary>
        public static readonly List<Window> Opened = new List<Window>();

        public static AppBuilder BuildAvaloniaApp()
        {
            // The update check at every MainWindow start goes to a closed port of this machine.
            UpdateSettings.Default["VersionFileUri"] = "http://127.0.0.1:9/MKVersion.xml";
            Window.WindowOpenedEvent.AddClassHandler<Window>((w, e) => Opened.Add(w));
            // Message boxes ask for a desktop lifetime, which the headless session does not set: the
            // builder's is filled in before the App is made, and never started.
            return AppBuilder.Configure<App>()
                .UseHeadless(new AvaloniaHeadlessPlatformOptions())
                .AfterPlatformServicesSetup(b => typeof(AppBuilder).GetField("_lifetime", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(b, new ClassicDesktopStyleApplicationLifetime()))
                .AfterSetup(b => AvaloniaLocator.CurrentMutable.Bind<IStorageProviderFactory>().ToConstant(new Picker()));
        }

        /// <summary>Runs one parameterised statement on the program's catalogue.</summary>
        private static void Catalogue(string sql, params (string, string)[] values)
        {
            using var connection = new SQLiteConnection("Data Source=" + Path.Combine(AppContext.BaseDirectory, "App_Data/SchemasInfo.db"));
            connection.Open();
            using var command = new SQLiteCommand(sql, connection);
            foreach (var (name, value) in values) command.Parameters.AddWithValue(name, value);
            command.ExecuteNonQuery();
        }

        /// <summary>Files a schema's text under its name, for reports of the form knd, version 5.01.</summary>
        public static void AddToCatalogue(string knd, string schema, string title, string xsd)
        {
            Catalogue("insert into SPPFD (KOD, NOMVER, SCHMXSD, NAIM, PERPRIM) values (@knd, @version, @schema, @title, @note)",
                ("@knd", knd), ("@version", "5.01"), ("@schema", schema), ("@title", title), ("@note", ""));
            Catalogue("insert into SCHEMAS (NAIM, XSD) values (@schema, @xsd)", ("@schema", schema), ("@xsd", xsd));
        }

        public static void RemoveFromCatalogue(string knd, string schema)
        {
            Catalogue("delete from SPPFD where KOD = @knd", ("@knd", knd));
            Catalogue("delete from SCHEMAS where NAIM = @schema", ("@schema", schema));
        }

        public static void Click(Button button) => button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        /// <summary>Runs the UI thread's jobs until the condition holds or 10 s pass.</summary>
        public static bool Pump(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Dispatcher.UIThread.RunJobs();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>The message boxes opened after the first count windows.</summary>
        public static IEnumerable<Window> BoxesOpenedSince(int count) =>
            Opened.Skip(count).Where(w => w.DataContext is AbstractMsBoxViewModel);

        /// <summary>The texts of the message boxes opened after the first count windows.</summary>
        public static IEnumerable<string> MessagesOpenedSince(int count) =>
            BoxesOpenedSince(count).Select(w => ((AbstractMsBoxViewModel)w.DataContext).ContentMessage);

        /// <summary>Answers a message box as its button would.</summary>
        public static void Answer(Window box, ButtonResult result)
        {
            var view = (MsBoxStandardView)box.Content;
            view.SetButtonResult(result);
            view.Close();
        }
    }
}
