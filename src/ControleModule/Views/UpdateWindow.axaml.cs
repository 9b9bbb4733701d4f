/*
 * Downloads an installer to a fixed temp file, shows the download progress in a bar, then checks
 * the file's MD5 against an expected hex string before passing it to an external updater and
 * exiting. The constructor starts the asynchronous download and hides the window, and the
 * WebClient progress and completion events drive the rest. Each outcome ends the process, and the
 * handlers show an error box first on failure.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using Avalonia.Controls;
using MsBox.Avalonia.Enums;
using Mellano.ControlModule.Services;

namespace ControleModule.Views;

public partial class UpdateWindow : Window
{
    /// <summary>
    /// Any leftover file at this path is deleted in the constructor before downloading.
    /// </summary>
    private string tempPath = Path.Combine(Path.GetTempPath(), "Setup_ControlModule.msi");
    private string MD5 = "";

    public UpdateWindow()
    {
        InitializeComponent();
    }

    public UpdateWindow(string downloadFileName, string md5)
    {
        InitializeComponent();
        try
        {
            // Stored before the download starts because the completion handler reads it.
            MD5 = md5;
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }

            WebClient client = new WebClient();
            client.DownloadProgressChanged += download_ProgressChanged;
            client.DownloadFileCompleted += download_Completed;
            // Returns at once, and the event handlers run later as the download proceeds.
            client.DownloadFileAsync(new Uri(downloadFileName), tempPath);

            Hide();
        }
        catch (Exception)
        {
            // A setup failure exits quietly, with no message box.
            Environment.Exit(0);
        }
    }

    private void download_ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        try
        {
            progressBar4Download.Value = e.ProgressPercentage;
        }
        catch
        {
            FormInvokeService.BackgroundThreadMessageBox("Ошибка при загрузке обновления",
                Mellano.ControlModule.Properties.Resources.ApplicationErrorHeader, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error);
            Process.GetCurrentProcess().CloseMainWindow();
            Environment.Exit(0);
        }
    }

    private void download_Completed(object sender, AsyncCompletedEventArgs e)
    {
        try
        {
            if (Checksum(tempPath, MD5))
            {
                // The second argument is quoted so a temp path containing spaces stays one
                // argument.
                string args = $"ControlModule \"{tempPath}\"";
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Mellano.ControlModule.Properties.Resources.UpdaterName), args);
                Process.GetCurrentProcess().CloseMainWindow();
                Environment.Exit(0);
            }
            else
            {
                // A hash mismatch is thrown so it takes the same message-and-exit path as other
                // errors.
                throw new Exception();
            }
        }
        catch (Exception ex)
        {
            FormInvokeService.BackgroundThreadMessageBox("Ошибка при установке обновления. \n" + ex.Message,
                Mellano.ControlModule.Properties.Resources.ApplicationErrorHeader, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error);
            Process.GetCurrentProcess().CloseMainWindow();
            Environment.Exit(0);
        }
    }

    private bool Checksum(string filename, string md5)
    {
        using (var stream = File.OpenRead(filename))
        {
            MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, (int)stream.Length);

            // BitConverter gives upper-case pairs joined by dashes, so bytes 0xAB,0x0F become
            // "AB-0F" and then "AB0F"; upper-casing the expected value makes the comparison ignore
            // its case.
            return BitConverter.ToString(crypto.ComputeHash(data)).Replace("-", string.Empty) == md5.ToUpper();
        }
    }
}
