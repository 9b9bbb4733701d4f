using Avalonia.Controls;
using Avalonia.Interactivity;
using Mellano.ControlModule.Registration;
using static ControleModule.Views.MainWindow;

namespace Mellano.ControlModule.Views;

public partial class RegisterWindow : Window
{
    public RegisterWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Показывает идентификатор этого компьютера и сохранённый ключ
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        PCIdTextBox.Text = PCInfo.GetDeviceId();
        KeyTextBox.Text = vm.Key ?? "";
    }

    /// <summary>
    /// Сохранение идентификатора и ключа; их проверяет следующий запуск
    /// </summary>
    private void SaveRegButton_Click(object sender, RoutedEventArgs e)
    {
        vm.PC_Id = PCIdTextBox.Text;
        vm.Key = KeyTextBox.Text;
        this.Close();
    }

    private void CancelRegButton_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }
}
