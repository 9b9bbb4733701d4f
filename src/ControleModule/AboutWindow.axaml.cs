using Avalonia.Controls;
using Avalonia.Input;
using System.Diagnostics;
using Avalonia.Markup.Xaml;

namespace ControleModule;

public class AboutWindow : Window
{
    internal Label label5;
    internal TextBlock LinkTextBlock;

    public AboutWindow()
    {
        InitializeComponent();
        label5.Content = "4.31";
    }

    private void LinkTextBlockClick(object sender, PointerPressedEventArgs e)
    {
        // Without UseShellExecute, .NET treats the URL as an executable path and throws instead of
        // opening the browser.
        Process.Start(new ProcessStartInfo("http://www.vendor.example") { UseShellExecute = true, Verb = "open" });
    }

    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }

        label5 = this.FindNameScope()?.Find<Label?>("label5");
        LinkTextBlock = this.FindNameScope()?.Find<TextBlock?>("LinkTextBlock");
    }
}
