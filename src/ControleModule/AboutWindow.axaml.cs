/*
 * Loads the about window's markup, finds its named controls, shows the assembly version and opens
 * a web page when the link is pressed.
 */
using Avalonia.Controls;
using Avalonia.Input;
using System.Diagnostics;
using Avalonia.Markup.Xaml;
using Mellano.ControlModule.Properties;

namespace ControleModule;

public class AboutWindow : Window
{
    internal Label VersionLabel;
    internal TextBlock LinkTextBlock;

    public AboutWindow()
    {
        InitializeComponent();
        VersionLabel.Content = AssemblyInfoHelper.AssemblyVersion;
    }

    private void LinkTextBlockClick(object sender, PointerPressedEventArgs e)
    {
        // Shell execution lets the operating system's default browser open the address.
        Process.Start(new ProcessStartInfo("http://www.vendor.example") { UseShellExecute = true, Verb = "open" });
    }

    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }

        VersionLabel = this.FindNameScope()?.Find<Label?>("VersionLabel");
        LinkTextBlock = this.FindNameScope()?.Find<TextBlock?>("LinkTextBlock");
    }
}
