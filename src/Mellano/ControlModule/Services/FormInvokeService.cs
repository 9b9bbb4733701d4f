/*
 * Lets code on any thread toggle control visibility and enablement, set text box text, and show
 * message boxes, each by running the change synchronously on the Avalonia UI thread.
 */
using Avalonia.Controls;
using Avalonia.Threading;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using System.Threading.Tasks;

namespace Mellano.ControlModule.Services
{
    public static class FormInvokeService
    {
        
        public static void SetVisible(Control control, bool value)
        {
            Dispatcher.UIThread.Invoke(() => control.IsVisible = value);
        }

        public static void SetEnabled(Control control, bool value)
        {
            Dispatcher.UIThread.Invoke(() => control.IsEnabled = value);
        }

        public static void SetText(Control control, string value)
        {
            // The cast throws if the control is not a TextBox.
            Dispatcher.UIThread.Invoke(() => ((TextBox)control).Text = value);
        }
        public static void BackgroundThreadMessageBox(string text, string caption, ButtonEnum type, Icon icon)
        {
            // The show task is discarded, so this returns once the box opens, not when the user
            // answers.
            Dispatcher.UIThread.Invoke(() => MessageBoxManager.GetMessageBoxStandard(caption, text, type, icon).ShowAsync());
        }

        public static Task<ButtonResult> UpdateMessageBox(string text, string caption, ButtonEnum type, Icon icon)
        {
            Task<ButtonResult> result = null;
            // Invoke waits for the lambda, so result is assigned before it is returned; awaiting
            // it gives the pressed button.
            Dispatcher.UIThread.Invoke(() =>
            {
            var box = MessageBoxManager.GetMessageBoxStandard(caption, text, type, icon);
            result = box.ShowAsync();
            }) ;

            return result;
        }
    }
}
