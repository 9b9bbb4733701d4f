/*
 * Drives the main window's update check against a local HTTP server. Serve points the update
 * setting at a fresh port whose server returns a version file or a package. Offered starts a main
 * window and waits on its background worker. The test then checks that a newer version raises the
 * offer box and the same version does not.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using ControleModule.Views;
using Mellano.ControlModule.Properties;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.ViewModels;
using Xunit;

namespace ControleModule.Tests
{
    public class UpdateTests
    {
        /// <summary>Serves a version file naming the given version, and a package, on 127.0.0.1.</summary>
        private static HttpListener Serve(string version)
        {
            // A listener on port 0 is given a free port by the system; it is stopped at once so
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The version file names the version, a package address on the same server and a
            // checksum, and the tests vary only the version.
            string file = $"<MK><VSAX3>{version}</VSAX3><URI>http://127.0.0.1:{port}/Setup.msi</URI><MD5>00</MD5></MK>";
            Task.Run(async () =>
            {
                // The loop keeps answering until the listener stops, which happens when the test
                // disposes it.
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    // Every path other than the version file, the package address included, gets a
                    // short fixed body.
                    byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/MKVersion.xml" ? file : "package");
                    context.Response.OutputStream.Write(body);
                    context.Response.Close();
                }
            });
            // The setting changes only after the server is listening, so a main window made later
            // checks against this server.
            UpdateSettings.Default["VersionFileUri"] = $"http://127.0.0.1:{port}/MKVersion.xml";
            return listener;
        }

        /// <summary>Starts a main window and waits until its update check offers or ends.</summary>
        private static bool Offered(out BackgroundWorker worker, out int before)
        {
            int count = before = TestApp.Opened.Count;
            var window = new MainWindow();
            // The worker is read from a private field by reflection so the test can tell when the
            // check has ended.
            var check = worker = (BackgroundWorker)typeof(MainWindow).GetField("formBackgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            // The wait also ends as soon as the offer box appears, because the box opens while the
            // worker is still busy. The test shows this: it waits for the worker again after
            // answering, so waiting for idleness alone would run to the 10 s limit.
            TestApp.Pump(() => !check.IsBusy || TestApp.MessagesOpenedSince(count).Contains("Обновить"));
            return TestApp.MessagesOpenedSince(before).Contains("Обновить");
        }

        [AvaloniaFact]
        public void NewerVersionIsOfferedAndTheSameIsNot()
        {
            string closed = UpdateSettings.Default.VersionFileUri;
            try
            {
                using (Serve("4.32"))
                {
                    Assert.True(Offered(out var worker, out int before));
                    // Answering No must let the worker finish without any update window opening.
                    TestApp.Answer(TestApp.BoxesOpenedSince(before).Single(b => ((AbstractMsBoxViewModel)b.DataContext).ContentMessage == "Обновить"), ButtonResult.No);
                    Assert.True(TestApp.Pump(() => !worker.IsBusy));
                    Assert.Empty(TestApp.Opened.Skip(before).OfType<UpdateWindow>());
                }
                using (Serve("4.31"))
                {
                    // 4.31 is the version the about window shows, so no offer may appear.
                    Assert.False(Offered(out _, out _));
                }
            }
            finally
            {
                // The closed-port address is put back so later main windows do not reach a server
                // this test has already disposed.
                UpdateSettings.Default["VersionFileUri"] = closed;
            }
        }
    }
}
