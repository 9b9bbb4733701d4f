namespace Mellano.ControlModule.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и прочего.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mellano.ControlModule.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DataTemp\.
        /// </summary>
        internal static string AppDataDir {
            get {
                return ResourceManager.GetString("AppDataDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка приложения.
        /// </summary>
        internal static string ApplicationErrorHeader {
            get {
                return ResourceManager.GetString("ApplicationErrorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string ApplicationErrorMessagePattern {
            get {
                return ResourceManager.GetString("ApplicationErrorMessagePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на прочее.
        /// </summary>
        internal static string ApplicationInfoHeader {
            get {
                return ResourceManager.GetString("ApplicationInfoHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о приложении.
        /// </summary>
        internal static string ApplicationInformationHeader {
            get {
                return ResourceManager.GetString("ApplicationInformationHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на - Выберите--.
        /// </summary>
        internal static string ChooseOne {
            get {
                return ResourceManager.GetString("ChooseOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие файла вывода.
        /// </summary>
        internal static string EditOutputSuccess {
            get {
                return ResourceManager.GetString("EditOutputSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ({0}, {1}).
        /// </summary>
        internal static string ErrorPositionOutputPattern {
            get {
                return ResourceManager.GetString("ErrorPositionOutputPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В текущем каталоге содержится менее 5 фалов проверяемых отчетов..
        /// </summary>
        internal static string FilesLess5Pattern {
            get {
                return ResourceManager.GetString("FilesLess5Pattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В текущем каталоге содержится более 5 фалов проверяемых отчетов..
        /// </summary>
        internal static string FilesMore5Pattern {
            get {
                return ResourceManager.GetString("FilesMore5Pattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверно указано{0}!.
        /// </summary>
        internal static string IncorrectInput {
            get {
                return ResourceManager.GetString("IncorrectInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string LimitExceeded {
            get {
                return ResourceManager.GetString("LimitExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string LimitReachedCaption {
            get {
                return ResourceManager.GetString("LimitReachedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лимит проверок в ознакомительном варианте реализован. Для подключения полной версии обратитесь в подразделение по продаже ПО.
        /// </summary>
        internal static string LimitReachedText {
            get {
                return ResourceManager.GetString("LimitReachedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход выполнен. DLL Version - {0}; EXE - {1}.
        /// </summary>
        internal static string LogInValidMessagePattern {
            get {
                return ResourceManager.GetString("LogInValidMessagePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Done! - Validating {0} - EXE - {1} , DLL - {2} , XSD - {3}.
        /// </summary>
        internal static string LogValidMessagePattern {
            get {
                return ResourceManager.GetString("LogValidMessagePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует открывающий тег, с которого должен начинаться XML-документ..
        /// </summary>
        internal static string NoElementName {
            get {
                return ResourceManager.GetString("NoElementName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не выбран!.
        /// </summary>
        internal static string NoXmlChosen {
            get {
                return ResourceManager.GetString("NoXmlChosen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не выбран!.
        /// </summary>
        internal static string NoXsdChosen {
            get {
                return ResourceManager.GetString("NoXsdChosen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Protocol_{0}.html.
        /// </summary>
        internal static string ProtocolHTMLPattern {
            get {
                return ResourceManager.GetString("ProtocolHTMLPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Protocol_{0}.xml.
        /// </summary>
        internal static string ProtocolPattern {
            get {
                return ResourceManager.GetString("ProtocolPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОТЧЕТ О РЕДАКТИРОВАНИИ ФАЙЛА {0}.
        /// </summary>
        internal static string ReportHeader4EditOutputPattern {
            get {
                return ResourceManager.GetString("ReportHeader4EditOutputPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИМЯ АТРИБУТА ИЛИ ПОЛЯ: {0}
        ///УКАЗАННОЕ ЗНАЧЕНИЕ: {1}
        ///КОРРЕКТНОЕ ЗНАЧЕНИЕ: {2}.
        /// </summary>
        internal static string ReportMessage4EditOutputPattern {
            get {
                return ResourceManager.GetString("ReportMessage4EditOutputPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EXE Version: {0}
        ///DLL Version: {1}
        ///XSD Used : {2}
        ///Check Started: {3} Elapsed:{4}
        ///Result - {5} of {6} Done! (Validating {7}).
        /// </summary>
        internal static string ResultsPattern {
            get {
                return ResourceManager.GetString("ResultsPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймер.
        /// </summary>
        internal static string Timer {
            get {
                return ResourceManager.GetString("Timer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текстовые файлы|*.txt.
        /// </summary>
        internal static string TxtFilesFilter {
            get {
                return ResourceManager.GetString("TxtFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить.
        /// </summary>
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Updater.exe.
        /// </summary>
        internal static string UpdaterName {
            get {
                return ResourceManager.GetString("UpdaterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The {0} document didn&apos;t validate.
        /// </summary>
        internal static string ValidatingError {
            get {
                return ResourceManager.GetString("ValidatingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка с использованием схемы {0}..
        /// </summary>
        internal static string ValidatingTypeFormat {
            get {
                return ResourceManager.GetString("ValidatingTypeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка форматов и логического контроля с использованием схемы {0}..
        /// </summary>
        internal static string ValidatingTypeFormatAndLogic {
            get {
                return ResourceManager.GetString("ValidatingTypeFormatAndLogic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при проверке файла {0}: {1}.
        /// </summary>
        internal static string ValidationErrorMessagePattern {
            get {
                return ResourceManager.GetString("ValidationErrorMessagePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует или неверно указан открывающий тег элемента.
        /// </summary>
        internal static string WrongElementName {
            get {
                return ResourceManager.GetString("WrongElementName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный путь к файлу протокола!.
        /// </summary>
        internal static string WrongProtocolPath {
            get {
                return ResourceManager.GetString("WrongProtocolPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не найден!.
        /// </summary>
        internal static string WrongXmlPath {
            get {
                return ResourceManager.GetString("WrongXmlPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не найден!.
        /// </summary>
        internal static string WrongXsdPath {
            get {
                return ResourceManager.GetString("WrongXsdPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы XML-документов|*.xml.
        /// </summary>
        internal static string XmlFilesFilter {
            get {
                return ResourceManager.GetString("XmlFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема не найдена.
        /// </summary>
        internal static string XmlSchemaNotFoundMessage {
            get {
                return ResourceManager.GetString("XmlSchemaNotFoundMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы схем XSD|*.xsd.
        /// </summary>
        internal static string XsdFilesFilter {
            get {
                return ResourceManager.GetString("XsdFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кодовое наименование не соответствует префиксу. Файл выбранной схемы xsd - {0}..
        /// </summary>
        internal static string XsdPrefixNotMatchMessage {
            get {
                return ResourceManager.GetString("XsdPrefixNotMatchMessage", resourceCulture);
            }
        }
    }
}
