/*
 * Edits the organization record held in the shared view model `vm`, which is reached through the
 * static import of MainWindow. On load, each field of vm.OrganizationInfo is copied into its
 * control. Saving checks the name, INN and contract number, then writes every control back, calls
 * vm.SaveOrganization and closes. Cancel refills the controls from the same record and closes
 * without writing anything.
 */
using System;
using System.Text.RegularExpressions;
using Avalonia.Controls;
using Avalonia.Interactivity;
using MsBox.Avalonia;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using static ControleModule.Views.MainWindow;

namespace Mellano.ControlModule.Views;

public partial class OrganizationWindow : Window
{
    public OrganizationWindow()
    {
        InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // The controls are filled only once the window has loaded, so they show whatever
        // vm.OrganizationInfo holds at that moment.
        LoadOrg();
    }

    /// <summary>
    /// Данные БД загружаются в форму
    /// </summary>
    private void LoadOrg()
    {
        // Null fields become empty strings so that each text box always gets a string.
        NaimenovanieTextBox.Text = vm.OrganizationInfo.Naimenovanie ?? "";
        INNTextBox.Text = vm.OrganizationInfo.INN ?? "";
        KPPTextBox.Text = vm.OrganizationInfo.KPP ?? "";
        OKATOTextBox.Text = vm.OrganizationInfo.OKATO ?? "";
        OKTMOTextBox.Text = vm.OrganizationInfo.OKTMO ?? "";
        FIORukTextBox.Text = vm.OrganizationInfo.FIORuk ?? "";
        DolRukTextBox.Text = vm.OrganizationInfo.DolRuk ?? "";
        NomerDogTextBox.Text = vm.OrganizationInfo.NomerDog ?? "";
        // An empty or missing contract date shows today's date, so saving untouched would store
        // today rather than null.
        if (!string.IsNullOrEmpty(vm.OrganizationInfo.DataDog))
            dgDate.SelectedDate = Convert.ToDateTime(vm.OrganizationInfo.DataDog);
        else
            dgDate.SelectedDate = DateTime.Now;
        FIOKontLicaTextBox.Text = vm.OrganizationInfo.FIOKontLica ?? "";
        TelefonKontLicaTextBox.Text = vm.OrganizationInfo.TelefonKontLica ?? "";
        ElAddressKontLicaTextBox.Text = vm.OrganizationInfo.ElAddressKontLica ?? "";
        NalOrganPolDanTextBox.Text = vm.OrganizationInfo.NalOrganPolDan ?? "";
    }

    /// <summary>
    /// Сохранение данных организации во внутреннюю БД
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SaveOrgButton_Click(object sender, RoutedEventArgs e)
    {
        // This check catches null as well as empty text, so the Length and Regex calls further
        // down never see a null Text.
        if (string.IsNullOrEmpty(NaimenovanieTextBox.Text) || string.IsNullOrEmpty(INNTextBox.Text) || string.IsNullOrEmpty(NomerDogTextBox.Text))
        {
            var msgEmptyForm =
                MessageBoxManager.GetMessageBoxStandard("Просьба!", "Пожалуйста, заполните название организации, ИНН и номер договора.\r\n",
                    ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error, windowStartupLocation: WindowStartupLocation.CenterScreen);
            // The message box is shown without being awaited, so the handler ends while it is
            // still open.
            msgEmptyForm.ShowAsync();
        }
        else
        {
            // Проверить заполнение полей
            
            // Название организации
            if (NaimenovanieTextBox.Text.Length > 3)
            {
                vm.OrganizationInfo.Naimenovanie = NaimenovanieTextBox.Text;
            }
            else
            {
                var nameError =
                    MessageBoxManager.GetMessageBoxStandard("Просьба!",
                        "Пожалуйста, укажите верое название организации.\r\n", ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error,
                        windowStartupLocation: WindowStartupLocation.CenterScreen);
                nameError.ShowAsync();
                return;
            }
            // ИНН
            if (Regex.IsMatch(INNTextBox.Text, "^\\d{10,12}$", RegexOptions.IgnoreCase))
            {
                vm.OrganizationInfo.INN = INNTextBox.Text;
            }
            else
            {
                var innError =
                    MessageBoxManager.GetMessageBoxStandard("Просьба!",
                        "Пожалуйста, укажите верный ИНН.\r\n", ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error,
                        windowStartupLocation: WindowStartupLocation.CenterScreen);
                innError.ShowAsync();
                return;
            }
            // Номер договора
            if (NomerDogTextBox.Text.Length > 3)
            {
                vm.OrganizationInfo.NomerDog = NomerDogTextBox.Text;
            }
            else
            {
                var contractError =
                    MessageBoxManager.GetMessageBoxStandard("Просьба!",
                        "Пожалуйста, укажите верный номер договора.\r\n", ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error,
                        windowStartupLocation: WindowStartupLocation.CenterScreen);
                contractError.ShowAsync();
                return;
            }
            // Остальные поля
            vm.OrganizationInfo.KPP = KPPTextBox.Text;
            vm.OrganizationInfo.OKATO = OKATOTextBox.Text;
            vm.OrganizationInfo.OKTMO = OKTMOTextBox.Text;
            vm.OrganizationInfo.FIORuk = FIORukTextBox.Text;
            vm.OrganizationInfo.DolRuk = DolRukTextBox.Text;
            // The date is stored as text in the current culture's format and read back by
            // Convert.ToDateTime in LoadOrg, so both sides rely on the same culture. No date is
            // stored as null, which LoadOrg shows as today's date.
            vm.OrganizationInfo.DataDog = dgDate.SelectedDate?.ToString();
            vm.OrganizationInfo.FIOKontLica = FIOKontLicaTextBox.Text;
            vm.OrganizationInfo.TelefonKontLica = TelefonKontLicaTextBox.Text;
            vm.OrganizationInfo.ElAddressKontLica = ElAddressKontLicaTextBox.Text;
            vm.OrganizationInfo.NalOrganPolDan = NalOrganPolDanTextBox.Text;
            
            // The record is persisted only after all three checks have passed.
            vm.SaveOrganization();
            
            this.Close();
        }
    }

    private void CancelOrgButton_Click(object sender, RoutedEventArgs e)
    {
        // The controls are reset from the view model before closing, and none of their edits reach
        // vm.OrganizationInfo.
        LoadOrg();
        this.Close();
    }
}
