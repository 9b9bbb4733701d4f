/*
 * Lets the user pick an XML report, find its schema in a local catalogue or pick an XSD file,
 * validate the report on a background thread, and show and save the resulting protocol as HTML.
 * The constructor starts a background worker that checks a remote version file for updates. The
 * load handler checks the license key and enables the controls only when the key is valid. The
 * file-choice handlers write the shared fields xml, xsd, xsd_path and the static
 * isValidateAllXML_FromXSD flag, and the validation thread reads them, so the expected order is:
 * choose the XML, optionally choose an XSD, then validate. Work started on other threads reaches
 * the controls through Dispatcher.UIThread.Invoke or FormInvokeService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ControleModule.ViewModels;
using DeviceId;
using Microsoft.VisualBasic;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core.Plugins;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using KeyGenerator;
using MsBox.Avalonia;
using MsBox.Avalonia.Base;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using Mellano.ControlModule.BL.Services;
using Mellano.ControlModule.Contract;
using Mellano.ControlModule.Properties;
using Mellano.ControlModule.Services;
using Mellano.ControlModule.Services.Protocol;
using Mellano.ControlModule.Views;
using Mellano.VSAX3.Contract.Xml.Schema;
using TheArtOfDev.HtmlRenderer.Avalonia;

namespace ControleModule.Views
{
    public partial class MainWindow : Window
    {
        public static bool Finish = false;
        /// <summary>
        /// Selects the overload BackgroundValidateWorker uses: true validates against the path in
        /// xsd_path, false against the bytes in xsd. TextBox4ChooseTestXsd_TextChanged sets it and
        /// OpenXmlFileDialog clears it. Being static, it is shared by every MainWindow instance.
        /// </summary>
        public static bool isValidateAllXML_FromXSD = false;

        /// <summary>
        /// Thread of the latest validation run. A new click only drops this reference before
        /// starting another thread; it does not join or stop the earlier one.
        /// </summary>
        internal Thread ValidationThread;
        /// <summary>
        /// Full path of the chosen XML report. OpenXmlFileDialogAsync sets it, a rejected choice
        /// puts the previous value back, and the validation thread and CheckXsdPrefix read it.
        /// </summary>
        internal string xml;
        /// <summary>
        /// XSD path copied from the text box when validation is clicked; when non-empty, that
        /// file's bytes replace xsd.
        /// </summary>
        internal string schema;
        /// <summary>
        /// Schema bytes from the catalogue lookup, or read from the chosen XSD path at click time;
        /// null until one of them supplies a schema.
        /// </summary>
        internal byte[] xsd;
        /// <summary>
        /// XSD path used when isValidateAllXML_FromXSD is true; only a non-empty XSD text box
        /// writes it.
        /// </summary>
        public string xsd_path;
        /// <summary>
        /// Folder under the user's application data that holds SchemasInfo.sdf for the catalogue
        /// lookup and is passed to every ValidatingService.Validate call.
        /// </summary>
        private string directories = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Mellano.ControlModule.Properties.Resources.AppDataDir);
        private BackgroundWorker formBackgroundWorker;
        /// <summary>
        /// Static view model, shared by all instances; the load handler reads the stored key and PC
        /// id from it.
        /// </summary>
        public static MainViewModel vm = new MainViewModel();
        private KeyGeneration key = new KeyGeneration();
        /// <summary>
        /// Passed unchanged to both KeyGeneration.CheckValidLicKey calls.
        /// </summary>
        public string EncryptionPassword = "YOUR_ENCRYPTION_PASSWORD"; //Для зашифровки данных будем использовать публичный ключ
        /// <summary>
        /// Starts the update check before the window is shown, sets the protocol folder default to
        /// "Протоколы" under My Documents, and disables printing, validation and XSD selection
        /// until a report is chosen.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            formBackgroundWorker = new BackgroundWorker();
            // Registers the code-pages provider so that code-page encodings outside .NET Core's
            // built-in set can be looked up by name or number anywhere in this process.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            formBackgroundWorker.DoWork += formBackgroundWorker_DoWork;
            // DoWork runs on a thread-pool thread, so the network request for the version file
            // does not hold up the constructor.
            formBackgroundWorker.RunWorkerAsync();
            //form load
            textBox4ChooseProtocol.Text = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "Протоколы");
            FormInvokeService.SetEnabled(button4PrintProtocol, false);
            FormInvokeService.SetEnabled(button4ValidateFile, false);
            FormInvokeService.SetEnabled(button4ChooseTestXsd, false);
            FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, false);
        }//
        #region Методы которые относятся к файлу интерфейса MainWindows.axaml

        /// <summary>
        /// Метод выполняющийся при загрузке формы
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Аргументы события</param>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The main buttons stay disabled while the license is checked, and they remain
            // disabled if the check fails.
            Block(false);
            // The check below reads vm.Key and vm.PC_Id, so the view model is loaded first.
            vm.LoadOrganization(); //загрузка формы

            //обработка регистрации
            if (CheckValidLicKey(vm.Key, vm.PC_Id, EncryptionPassword))
            {
                // Enables all six buttons, including print and XSD selection.
                Block(true);
            }
            else
            {
                // Awaited, so the registration offer waits for the user's Yes or No.
                ButtonResult messageResult = await MessageBoxManager
                .GetMessageBoxStandard("Внимание", "Программа не зарегистрирована! \n" +
                "  Пожалуйста приобретите программу и активируйте её! \n Вы готовы ввести ключ активации?",
                ButtonEnum.YesNo, MsBox.Avalonia.Enums.Icon.Info, windowStartupLocation: WindowStartupLocation.CenterScreen).ShowAsync();

                if (messageResult == ButtonResult.Yes)
                {
                    //пользователь согласен ввести ключ
                    RegisterWindow registerWindow = new RegisterWindow();
                    // Show returns at once. The main window's buttons stay as Block(false) left
                    // them.
                    registerWindow.Show();
                }
            }
        }

        /// <summary>
        /// Метод проверки ключа
        /// </summary>
        /// <param name="RegKey">Ключ</param>
        /// <param name="SystemKey">КайдиУниверсал</param>
        /// <param name="EncryptionPassword">Пароль</param>
        /// <returns>Результат</returns>
        public bool CheckValidLicKey(string RegKey, string SystemKey, string EncryptionPassword)
        {
            //сначала пробуем проверить код пользователя
            SystemVarible systemVarible = key.CheckValidLicKey(RegKey, SystemKey, EncryptionPassword);
            // If the key does not match this PC's id, it is checked again with a fixed system key
            // in place of the id, so a key made for that value passes on any machine.
            if (!systemVarible.IsValidate) // проверка на кайди пользователя не удалась значит скорее всего программа не зарегистрирована или новый ключ не привязан к пк
            {
                //проверяем ключ на универсальный ключ
                systemVarible = key.CheckValidLicKey(RegKey, "0000-0000-0000", EncryptionPassword);
            }
            // A valid key still fails when its end date has passed. If the end date is, say, three
            // weeks away, now.AddMonths(1) is later than it, so a warning is shown and true is
            // returned.
            if (systemVarible.IsValidate) //Если оказалось там ключ подошол 
            {
                DateTime now = DateTime.Now;
                if (now > systemVarible.EndDate) //Проверяем дату что бы пользователь не пользовался неофициальной программой
                {
                    // The message box is started without awaiting, so the result is returned
                    // before the user closes the box.
                    MessageBoxShowAsync("Внимание!", $"Лицензия устарела!");
                    return false;
                }
                //Если лицензия заканчивается то предупреждаем пользователя
                else if (now.AddMonths(1) > systemVarible.EndDate)
                {
                    MessageBoxShowAsync("Внимание!", $"Предупреждаем, что лицензия истекает: {systemVarible.EndDate}!\t");
                }
                return true;
            }
            else
            {
                // если ввод данных был неправильный отображаем его
                MessageBoxShowAsync("Вниманиие!", "Проверьте лицензию! Ключ не подходит!");
                return false;
            }
        }
        /// <summary>
        /// Shows a centred box with one OK button; the task completes when the box closes.
        /// </summary>
        private async Task MessageBoxShowAsync(string title, string message)
        {
            var messageBoxStandardWindow = MessageBoxManager
                .GetMessageBoxStandard(title, message, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Info, windowStartupLocation: WindowStartupLocation.CenterScreen);

            await messageBoxStandardWindow.ShowAsync();
        }

        /// <summary>
        /// Скрывает кнопки видимости ключевых элементов программы!
        /// </summary>
        /// <param name="b"></param>
        private void KeyButtonsSetEnabled(bool b)
        {
            // The XSD picker and its box follow b only while the box holds a path. With an empty
            // box they stay disabled even when b is true.
            FormInvokeService.SetEnabled(button4ChooseTestXml, b);
            // Проверяем выбранный Xsd
            if (string.IsNullOrEmpty(TextBox4ChooseTestXsd.Text))
            {
                FormInvokeService.SetEnabled(button4ChooseTestXsd, false);
                FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, false);
            }
            else
            {
                FormInvokeService.SetEnabled(button4ChooseTestXsd, b);
                FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, b);
            }
            FormInvokeService.SetEnabled(button4ChooseProtocol, b);
            FormInvokeService.SetEnabled(button4OpenProtocolDir, b);
            FormInvokeService.SetEnabled(button4ValidateFile, b);
        }//
        /// <summary>
        /// Метод запуска проверки
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Аргументы события</param>
        [Obsolete]
        private void button4ValidateFile_Click(object sender, RoutedEventArgs e)
        {
            // Only the reference is cleared; a thread that is still running goes on to its end.
            if (ValidationThread != null)
            {
                ValidationThread = null;
                GC.Collect();
            }

            // With no catalogue schema and no chosen XSD path, there is nothing to validate
            // against. The user is warned and the XSD picker is enabled so a file can be chosen.
            if (xsd == null && string.IsNullOrEmpty(TextBox4ChooseTestXsd.Text))
            {
                FormInvokeService.SetEnabled(button4ValidateFile, false);
                FormInvokeService.BackgroundThreadMessageBox(Mellano.ControlModule.Properties.Resources.XmlSchemaNotFoundMessage,
                    Mellano.ControlModule.Properties.Resources.ApplicationInformationHeader, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Warning);
                FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, true);
                FormInvokeService.SetEnabled(button4ChooseTestXsd, true);
                FormInvokeService.SetEnabled(button4ValidateFile, true);
                return;
            }

            // The path is read on the UI thread here, because the worker thread must not touch the
            // text box.
            schema = TextBox4ChooseTestXsd.Text;
            //если выбрали xsd 
            try
            {
                // A chosen XSD path overrides the catalogue bytes, and the file is read again on
                // every click.
                if (!string.IsNullOrEmpty(schema)) { xsd = File.ReadAllBytes(schema); }
            }
            catch (Exception exception)
            {
                // A schema file that cannot be read stops the run before it starts.
                FormInvokeService.BackgroundThreadMessageBox(
                    string.Format(Mellano.ControlModule.Properties.Resources.ValidationErrorMessagePattern, xml, exception.Message),
                    Mellano.ControlModule.Properties.Resources.ApplicationErrorHeader, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error);
                return;
            }
            // Clears the previous protocol before the new run starts.
            webBrowser4Protocol.Text = null;
            ValidationThread = new Thread(BackgroundValidateWorker);
            // As a background thread it does not keep the process alive when the window closes.
            ValidationThread.IsBackground = true;
            ValidationThread.Start();
        }//

        private void BeforeValidatingFormSettings()
        {
            // Invoke blocks the worker until the buttons are disabled on the UI thread.
            Dispatcher.UIThread.Invoke(() =>
            {
                KeyButtonsSetEnabled(false);
            });
        }//

        private void AfterValidatingFormSettings()
        {
            // Clears the XSD path box before re-enabling the buttons. KeyButtonsSetEnabled enables
            // the XSD picker only if the box still has text when it reads it.
            FormInvokeService.SetText(TextBox4ChooseTestXsd, "");
            Dispatcher.UIThread.Invoke(() =>
            {
                KeyButtonsSetEnabled(true);
            });
        }//   

        private void BeforeValidatingSettings()
        {
            Dispatcher.UIThread.Invoke(() =>
            {
                // Runs on the UI thread because it reads the protocol text box; the folder must
                // exist before protocols are written into it.
                if (!Directory.Exists(textBox4ChooseProtocol.Text))
                {
                    Directory.CreateDirectory(textBox4ChooseProtocol.Text);
                }
            });
        }//

        private void AfterValidatingSettings()
        {
            // получение пути xsl
            string pathXsl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content", "Протокол.xsl");
            // Copies the Протокол.xsl stylesheet from the application's Content folder into the
            // protocol folder, but only when the source exists, the target drive root exists and
            // no copy is there yet. An existing copy is never replaced.
            string pathContent = Path.Combine(textBox4ChooseProtocol.Text, "Протокол.xsl");
            // проверка наличия исходного файла и корня каталога
            if (File.Exists(pathXsl) && Directory.Exists(Directory.GetDirectoryRoot(pathContent)))
            // копирование файла при его отсутствии
                if (!File.Exists(pathContent))
                {
                    // Копируем и перезаписываем
                    File.Copy(pathXsl, pathContent, true);
                }
        }//

        private void BackgroundValidateWorker()
        {
            // Both cultures are set to Russian for this thread, so the resource strings and
            // formatting it uses come out in Russian.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("ru");
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("ru");

            BeforeValidatingFormSettings();



            string protocol = string.Empty;

            // Reads the protocol folder on the UI thread once; the rest of the run uses this copy.
            Dispatcher.UIThread.Invoke(() =>
            {
                protocol = textBox4ChooseProtocol.Text;
            });
            string xmlName = "";

            try
            {
                // Every run uses the VSAX3 mode and a stop value of 0.
                EValidateType mode = EValidateType.VSAX3;
                ushort stop = 0;

                BeforeValidatingSettings();
                xmlName = Path.GetFileNameWithoutExtension(xml);

                IVResult result = null;
                // When the flag is set, validation takes the chosen XSD by path; otherwise it
                // takes the bytes in xsd.
                if (isValidateAllXML_FromXSD)
                {
                    result = ValidatingService.Validate(
                        xml, xsd_path, mode, stop, directories,
                        string.Empty, 0);

                    // A null result ends the run without writing a protocol; the finally block
                    // still re-enables the buttons.
                    if (result == null) return;

                }
                else if (!isValidateAllXML_FromXSD)
                {
                    result = ValidatingService.Validate(xml, xsd, mode, stop, directories);
                    if (result == null) return;
                }


                // HTML and file output run inside one UI-thread call, because they read
                // label4Name.Text and set the protocol view.
                Dispatcher.UIThread.Invoke(() =>
                {
                    // Получение протокола
                    string uri = ProtocolService.WriteProtocolToHTML(result, protocol, xmlName, label4Name.Text);
                    // The view shows the HTML file's contents, not its path.
                    webBrowser4Protocol.Text = GetProtocolData(uri);
                    // печать протокола
                    ProtocolService.WriteProtocolToFile(
                        result,
                        protocol,
                        Path.GetFileNameWithoutExtension(xml),
                        label4Name.Text);
                    AfterValidatingSettings();
                });
                // The finally block still runs after this return.
                return;

            }
            catch (XmlException error)
            {
                // A report that is not well-formed XML still gets a protocol: the parser's message
                // is written as the protocol text.
                Dispatcher.UIThread.Invoke(() =>
                {
                    ProtocolService.WriteProtocolToFile(
                        error.Message,
                        protocol,
                        xmlName,
                        label4Name.Text);
                    AfterValidatingSettings();
                });
                
                // Builds HTML from the protocol file named by ProtocolPattern, using the
                // stylesheet by its relative path. This runs on the worker thread; only setting
                // the view goes through the dispatcher.
                string uri = ProtocolService.WriteProtocolToHTML(Path.Combine(protocol, string.Format(Mellano.ControlModule.Properties.Resources.ProtocolPattern,
                    xmlName)), protocol, xmlName, "Content/Протокол.xsl");
                Dispatcher.UIThread.Invoke(() => webBrowser4Protocol.Text = GetProtocolData(uri));

            }
            catch (Exception exception)
            {
                // Any other failure shows an error box naming the report, disables printing and
                // empties the protocol view.
                FormInvokeService.BackgroundThreadMessageBox(
                    string.Format(Mellano.ControlModule.Properties.Resources.ValidationErrorMessagePattern, xml, exception.Message),
                    Mellano.ControlModule.Properties.Resources.ApplicationErrorHeader, ButtonEnum.Ok,
                    MsBox.Avalonia.Enums.Icon.Error);
                Dispatcher.UIThread.Invoke(() =>
                {
                    button4PrintProtocol.IsEnabled = false;
                });
                Dispatcher.UIThread.Invoke(() => webBrowser4Protocol.Text = null);
            }
            finally
            {
                //Каждый раз при завершении Work - обрабатываем кнопки
                AfterValidatingFormSettings();
            }
        }//

        /// <summary>
        /// Метод возвращающий Протокол
        /// </summary>
        /// <param name="uri">Путь</param>
        /// <returns>Протокол</returns>
        private string GetProtocolData(string uri)
        {
            // Removes every colspan="4" attribute from the HTML text; for example, <td
            // colspan="4">x</td> becomes <td >x</td>.
            return File.ReadAllText(uri)
                .Replace("colspan=\"4\"", "");
        }//

        /// <summary>
        /// Событие для кнопки выбора Xml
        /// </summary>
        private void button4OpenXml_Click(object sender, RoutedEventArgs e)
        {
            // The resource filter holds name and pattern pairs separated by '|'.
            string filter = Mellano.ControlModule.Properties.Resources.XmlFilesFilter;

            OpenXmlFileDialog(TextBox4ChooseTestXml, filter, true);
        }//

        /// <summary>
        /// Открытие диалогвового окно, для загрузки Xml файла
        /// </summary>
        /// <param name="textBox">textbox</param>
        /// <param name="filter">формат</param>
        /// <param name="multi">Несколько</param>
        private async Task<string[]?> OpenXmlFileDialogAsync(TextBox textBox, string filter, bool multi = false)
        {
            // Filter parts are taken in pairs: "A|*.xml|B|*.txt" gives the two filters A and B. An
            // odd count makes list[i + 1] throw.
            OpenFileDialog dialog = new OpenFileDialog();
            var substrings = filter.Split('|');
            var list = new List<string>(substrings);
            for (int i = 0; i < list.Count; i += 2)
            {
                dialog.Filters?.Add(new FileDialogFilter() { Name = list[i], Extensions = { list[i + 1] } });
            }
            dialog.AllowMultiple = multi;
            // A new, unshown window is passed as the dialog's owner.
            var dialogResult = await dialog.ShowAsync(new Window());

            // Cancelling returns null and leaves xml and the text box unchanged.
            if (dialogResult == null) return null;
            // Even when several files are selected, only the first one becomes the report.
            xml = dialogResult.FirstOrDefault() ?? xml;
            textBox.Text = xml;

            return dialogResult;
        }//

        private async void OpenXmlFileDialog(TextBox textBox, string filter, bool multi = false)
        {
            // Kept so that a rejected choice can restore both the text box and xml.
            string oldValue = textBox.Text;

            // форматирование
            await OpenXmlFileDialogAsync(textBox, filter, multi);

            try
            {
                // The comparison is case-sensitive, so "report.XML" fails it and is refused.
                if (Path.GetExtension(textBox.Text) != ".xml")
                {
                    throw new FormatException("Неверный формат файла.");
                }

                // если новый файл отличается от предыдущего
                if (!string.Equals(textBox.Text, oldValue))
                {
                    // A different report makes the old protocol and schema out of date, so the
                    // view is cleared and printing and XSD selection are disabled.
                    webBrowser4Protocol.Text = null;
                    button4PrintProtocol.IsEnabled = false;
                    FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, false);
                    FormInvokeService.SetEnabled(button4ChooseTestXsd, false);

                    // Поиск информации в бд
                    IXmlSchemaInfo info = XmlSchemaService.GetXmlSchemaInfoFor(new XmlTextReader(xml) { XmlResolver = null }, Path.Combine(directories, "SchemasInfo.sdf"));
                    // The lookup above reads the report with XmlResolver set to null, so no
                    // external resources are fetched. The catalogue's bytes, or null, replace any
                    // earlier schema.
                    xsd = info.XmlSchema;
                    // отображение информации по файлу о годе и периоде и предмете
                    label4Period.Content = Periods.getPeriod(info.XmlSchemaPeriod);
                    label4Year.Content = info.XmlSchemaYear;
                    label4KND.Content = info.XmlSchemaKND;

                    // описание XML
                    if (info.XmlSchemaDescription.Length >= 80)
                    {
                        // Descriptions of 80 characters or more are cut to 76 characters plus
                        // "...". For example, a 90-character description is shown as 79
                        // characters, and a 79-character one is shown in full.
                        label4Name.Text = info.XmlSchemaDescription.Substring(0, 76) + "...";
                    }
                    else
                        label4Name.Text = info.XmlSchemaDescription;

                    // если xsd не найден при 
                    if (info.XmlSchema == null)
                    {
                        // No catalogue schema: validation waits until an XSD file is chosen.
                        FormInvokeService.SetEnabled(button4ValidateFile, false);
                        FormInvokeService.BackgroundThreadMessageBox(
                            Mellano.ControlModule.Properties.Resources.XmlSchemaNotFoundMessage,
                            Mellano.ControlModule.Properties.Resources.ApplicationInformationHeader,
                            ButtonEnum.Ok,
                            MsBox.Avalonia.Enums.Icon.Warning);
                        FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, true);
                        FormInvokeService.SetEnabled(button4ChooseTestXsd, true);
                        // Setting empty text does not set the flag, because the TextChanged
                        // handler only acts on non-empty text.
                        TextBox4ChooseTestXsd.Text = "";
                    }
                    // если найден
                    else
                    {
                        // The check goes back to the catalogue's schema bytes.
                        isValidateAllXML_FromXSD = false;
                        // The catalogue schema is enough, so validation is enabled and manual XSD
                        // selection is turned off.
                        FormInvokeService.SetEnabled(button4ValidateFile, true);
                        FormInvokeService.SetEnabled(TextBox4ChooseTestXsd, false);
                        FormInvokeService.SetEnabled(button4ChooseTestXsd, false);
                        TextBox4ChooseTestXsd.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // A report of the wrong format, or one that cannot be read, is refused.
                textBox.Text = oldValue;
                // Restores the report path together with the text box, so the validation thread
                // keeps using the last accepted report.
                xml = oldValue;
                // The error box is not awaited; the button state below is set at once.
                MessageBoxManager
                .GetMessageBoxStandard("Ошибка", ex.Message, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error, windowStartupLocation: WindowStartupLocation.CenterScreen).ShowAsync();
            }

            // Настройка доступности кнопки проверки
            if (string.IsNullOrEmpty(textBox.Text))
            {
                // The validate button follows whether the box holds a path, whatever the lookup
                // above decided.
                button4ValidateFile.IsEnabled = false;
            }
            else
            {
                button4ValidateFile.IsEnabled = true;
            }
        }//
        [Obsolete]
        private void MainForm_FormClosed(object sender, EventArgs e)
        {
            // убирание памяти, на выколючение
            if (ValidationThread != null)
            {
                // Environment.Exit ends the process, including any validation thread that is still
                // running.
                ValidationThread = null;
                GC.Collect();
            }
            Environment.Exit(0);


        }//

        /// <summary>
        /// выбор дериктории для протокола
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4SetProtocol_Click(object sender, RoutedEventArgs e)
        {
            // The call is not awaited, so the click handler returns before a folder is picked.
            button4SetProtocolOFD();

        }
        private async Task button4SetProtocolOFD()
        {
            OpenFolderDialog dialog = new OpenFolderDialog();
            // An empty path opens the dialog without a start folder.
            dialog.Directory =
                (textBox4ChooseProtocol.Text == "") ? null : textBox4ChooseProtocol.Text;

            Window w = new Window();
            var dialogResult = await dialog.ShowAsync(w);

            // Cancelling returns null and keeps the current folder.
            textBox4ChooseProtocol.Text = dialogResult ?? textBox4ChooseProtocol.Text;
        }//

        private void button4OpenProtocolDir_Click(object sender, RoutedEventArgs e)
        {
            // A blank path has no folder to open.
            if (string.IsNullOrWhiteSpace(textBox4ChooseProtocol.Text))
            {
                return;
            }
            // Appending the system's separator makes GetDirectoryName return the folder itself. For
            // example, "C:\\P" becomes "C:\\P\\", and that gives "C:\\P".
            string directory = Path.GetDirectoryName(textBox4ChooseProtocol.Text + Path.DirectorySeparatorChar);

            // A missing folder is created first, then opened through the shell, which shows it in
            // the system file manager.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            if (directory != null)
            {
                new Process
                {
                    StartInfo = new ProcessStartInfo(directory)
                    {
                        UseShellExecute = true
                    }
                }.Start();
            }
        }//


        /// <summary>
        /// Only the top-row digit keys D0 to D9, Backspace and Delete pass. Numpad digits, Tab and
        /// the arrow keys fall outside that range and are marked handled.
        /// </summary>
        private void NumbersKeyPress(object sender, KeyEventArgs e)
        {
            if (e.Key is < Key.D0 or > Key.D9)
            {
                if (e.Key is not Key.Back and not Key.Delete)
                {
                    e.Handled = true;
                }
            }
        }//

        private void button4PrintProtocol_Click(object sender, RoutedEventArgs e)
        {

        }//
        /// <summary>
        /// Loads the version XML from the configured address and reads the first VSAX3, URI and MD5
        /// elements. If the published version is newer, the user is offered the update.
        /// </summary>
        private void formBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string URI = Mellano.ControlModule.Properties.UpdateSettings.Default.VersionFileUri;
                XmlDocument versionFile = new XmlDocument();
                versionFile.Load(URI);
                Version fileVersion = new Version(versionFile.GetElementsByTagName("VSAX3")[0].InnerText); // Тут указываем в какой ноде указана версия
                // Version compares each part as a number, so 1.2.10 is newer than 1.2.9.
                Version curVersion = new Version(AssemblyInfoHelper.AssemblyVersion);
                string UpdateUri = versionFile.GetElementsByTagName("URI")[0].InnerText; // Тут указываем в какой ноде указано обновление
                // Requests the update address first. A failed request, a missing element or a bad
                // version string throws, and the empty catch below drops it, so no update is
                // offered.
                if (!string.IsNullOrWhiteSpace(WebRequest.Create(new Uri(UpdateUri)).GetResponse().ResponseUri.ToString()))
                {
                    string UpdateMd5 = versionFile.GetElementsByTagName("MD5")[0].InnerText; // Тут указываем в какой ноде указано хеш сумма 
                    // Result blocks this worker thread until the user answers.
                    if (curVersion < fileVersion)
                        if (FormInvokeService.UpdateMessageBox(
                                Mellano.ControlModule.Properties.Resources.Update,
                                Mellano.ControlModule.Properties.Resources.ApplicationInfoHeader,
                                ButtonEnum.YesNo,
                                MsBox.Avalonia.Enums.Icon.Info).Result
                            == ButtonResult.Yes)
                        {
                            // On Yes, the main window is hidden and the update window receives the
                            // download address and the expected MD5.
                            Dispatcher.UIThread.Invoke(() =>
                            {
                                // Hiding and the update window have to run on the UI thread.
                                Hide();
                                UpdateWindow updateWindow = new UpdateWindow(UpdateUri, UpdateMd5);
                                updateWindow.Show();
                            });
                    }
                }
            }
            catch
            {

            }
        }//

        /// <summary>
        /// метод загрузки Xsd
        /// </summary>
        private async void button4ChooseTestXsd_Click(object sender, RoutedEventArgs e)
        {
            // Waits for the file choice before checking its prefix against the report's name.
            await OpenFileDialog(TextBox4ChooseTestXsd, Mellano.ControlModule.Properties.Resources.XsdFilesFilter);
            CheckXsdPrefix();
        }//

        /// <summary>
        /// Диалоговое окно открытия
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="filter"></param>
        private static async Task OpenFileDialog(TextBox textBox, string filter)
        {
            // Filters are built in the same name and pattern pairs as in OpenXmlFileDialogAsync.
            OpenFileDialog dialog = new OpenFileDialog();
            var substrings = filter.Split('|');
            var list = new List<string>(substrings);
            for (int i = 0; i < list.Count; i += 2)
            {
                dialog.Filters.Add(new FileDialogFilter() { Name = list[i], Extensions = { list[i + 1] } });
            }
            Window w = new Window();
            var result = await dialog.ShowAsync(w);


            if (result != null)
            {
                // The first chosen path replaces the box text; cancelling leaves the box
                // unchanged.
                textBox.Text = result.FirstOrDefault();
            }
        }//

        /// <summary>
        /// Проверка Формата
        /// </summary>
        private void CheckXsdPrefix()
        {
            if (string.IsNullOrEmpty(TextBox4ChooseTestXsd.Text))
            {
                return;
            }
            try
            {
                // As with the report, the extension check is case-sensitive.
                if (Path.GetExtension(TextBox4ChooseTestXsd.Text) != ".xsd")
                {
                    throw new FormatException("Неверный формат файла.");
                }
                // The check compares the XML and XSD file names without folder and extension,
                // splitting folders on the system's separator. A name without a dot, or no chosen
                // XML yet, throws here; the catch below then clears the XSD box.
                string xmlFileName = xml.Substring(xml.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                xmlFileName = xmlFileName.Substring(0, xmlFileName.LastIndexOf('.'));
                string xsdFileName = TextBox4ChooseTestXsd.Text.Substring(TextBox4ChooseTestXsd.Text.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                xsdFileName = xsdFileName.Substring(0, xsdFileName.LastIndexOf('.'));
                // The prefix runs up to the second '_'. For example, "AB_CD_EF" gives "AB_CD"
                // (first '_' at 2, next '_' at 2 in "CD_EF", length 2+2+1=5). "AB_CD" gives "AB",
                // because the second IndexOf returns -1. A name without '_' is kept whole.
                string searchPrefixTemplate = xsdFileName;
                int entries = 0;
                int entriesTemp = 0;
                entries = xsdFileName.IndexOf('_');
                if (entries != -1)
                {
                    entriesTemp = xsdFileName.Substring(entries + 1).IndexOf('_');
                    searchPrefixTemplate = searchPrefixTemplate.Substring(0, entries + entriesTemp + 1);
                }
                // A prefix mismatch only warns; the chosen XSD stays in the box and is still used.
                if (!xmlFileName.StartsWith(searchPrefixTemplate))
                {
                    FormInvokeService.BackgroundThreadMessageBox(string.Format(Mellano.ControlModule.Properties.Resources.XsdPrefixNotMatchMessage, searchPrefixTemplate), Mellano.ControlModule.Properties.Resources.ApplicationInformationHeader, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Warning);
                }
            }
            catch (FormatException ex)
            {
                MessageBoxManager
                .GetMessageBoxStandard("Ошибка", ex.Message, ButtonEnum.Ok, MsBox.Avalonia.Enums.Icon.Error, windowStartupLocation: WindowStartupLocation.CenterScreen).ShowAsync();
                // A wrong extension is reported and the choice is cleared.
                TextBox4ChooseTestXsd.Text = "";
            }
            catch
            {
                // Any other error clears the choice without a message.
                TextBox4ChooseTestXsd.Text = "";
            }
        }//

        private void TextBox4ChooseTestXsd_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(TextBox4ChooseTestXsd.Text))
            {
                // The flag is set for any non-empty text. Emptying the box leaves both the flag
                // and xsd_path as they were; a report whose schema the catalogue has clears the
                // flag, so its runs go back to the catalogue's schema.
                isValidateAllXML_FromXSD = true;
                xsd_path = TextBox4ChooseTestXsd.Text;
            }
        }//

        /// <summary>
        /// Выход
        /// </summary>
        public void ExitClick(object sender, RoutedEventArgs e)
        {
            // Ends the process at once, including any background thread.
            Environment.Exit(0);
        }//

        /// <summary>
        /// О программе
        /// </summary>
        public void ShowAboutClick(object sender, RoutedEventArgs e)
        {
            // Opened without an owner and without waiting; the main window stays usable.
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Show();
        }//

        /// <summary>
        /// Открыть окно регистрации
        /// </summary>
        private void RegisterClick(object sender, RoutedEventArgs e)
        {
            // Opens the same registration window that the load handler offers for an unregistered
            // program.
            RegisterWindow registerWindow = new RegisterWindow();
            registerWindow.Show();
        }//

        /// <summary>
        /// Открытие окна Организация
        /// </summary>
        private void OrganizationClick(object sender, RoutedEventArgs e)
        {
            OrganizationWindow organizationWindow = new OrganizationWindow();
            organizationWindow.Show();
        }//

        /// <summary>
        /// Блокировка всех элементов программы
        /// </summary>
        /// <param name="b"></param>
        private void Block(bool b = true)
        {
            // Unlike KeyButtonsSetEnabled, this sets the XSD picker without looking at its box and
            // also covers the print button.
            button4ChooseTestXml.IsEnabled = b;
            button4ChooseProtocol.IsEnabled = b;
            button4OpenProtocolDir.IsEnabled = b;
            button4ValidateFile.IsEnabled = b;
            button4PrintProtocol.IsEnabled = b;
            button4ChooseTestXsd.IsEnabled = b;
        }

        #endregion
    }
}
