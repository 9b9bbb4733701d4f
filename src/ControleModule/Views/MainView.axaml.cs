/*
 * Main view control that builds its content from its markup when constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace ControleModule.Views;

public class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
    }

    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
