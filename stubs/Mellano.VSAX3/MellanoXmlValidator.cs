// Stand-in for the validator of Mellano.VSAX3, the maker's validation library, which is not served.
// It checks a document against the schemas in Settings and gives one IVError per message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Mellano.VSAX3.Contract.Xml.Schema;
using Mellano.VSAX3.Contract.Xml.Schema.Schematron.Extensions;

namespace Mellano.VSAX3.BF.Xml.Schema.Schematron.Extensions
{
    public class MellanoXmlValidatorSettings
    {
        public EValidateType ValidatingType { get; set; }
        /// <summary>The check stops after this many messages; 0 means no limit.</summary>
        public ushort ErrorsLimit { get; set; }
        /// <summary>Reader settings; Schemas holds the schemas to check against.</summary>
        public XmlReaderSettings Settings { get; set; } = new XmlReaderSettings();
        public bool DirsCheck { get; set; }
        public Uri? DataDirectory { get; set; }
        /// <summary>Asked after each message; true stops the check.</summary>
        public Func<bool> ShouldCancel { get; set; } = () => false;
        public EXmlSeverityType SeverityType { get; set; }
        public string ElementName { get; set; } = "";
        public int ElementNum { get; set; }
    }

    public class MellanoXmlValidator
    {
        private readonly MellanoXmlValidatorSettings _settings;

        public MellanoXmlValidator(MellanoXmlValidatorSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Reads the document (XmlException when it is not well-formed) and checks it against the
        /// schemas of the settings.
        /// </summary>
        public IVResult Validate(Uri document)
        {
            var readerSettings = _settings.Settings.Clone();
            readerSettings.ValidationType = ValidationType.None;
            XDocument xml;
            using (var reader = XmlReader.Create(document.AbsoluteUri, readerSettings))
            {
                xml = XDocument.Load(reader);
            }

            var result = new VResult();
            try
            {
                xml.Validate(_settings.Settings.Schemas, (sender, e) =>
                {
                    result.Errors.Add(VError.From(sender as XObject, e));
                    if ((_settings.ErrorsLimit != 0 && result.Errors.Count >= _settings.ErrorsLimit) || _settings.ShouldCancel())
                    {
                        throw new OperationCanceledException();
                    }
                });
            }
            catch (OperationCanceledException)
            {
            }
            return result;
        }

        private class VResult : IVResult
        {
            public ICollection<IVError> Errors { get; } = new List<IVError>();
        }

        private class VError : IVError
        {
            public string CriticalCode { get; private set; } = "";
            public string ErrorCode { get; private set; } = "";
            public string XPath { get; private set; } = "";
            public string Value { get; private set; } = "";
            public string IdDocName { get; private set; } = "";
            public string IdDocValue { get; private set; } = "";
            public string Message { get; private set; } = "";

            /// <summary>The path and the value are those of the element or attribute in fault.</summary>
            public static VError From(XObject? node, ValidationEventArgs e)
            {
                var element = node as XElement ?? node?.Parent;
                string path = element == null ? "" : "/" + string.Join("/", element.AncestorsAndSelf().Reverse().Select(x => x.Name.LocalName));
                string value = "";
                if (node is XAttribute attribute)
                {
                    path += "/@" + attribute.Name.LocalName;
                    value = attribute.Value;
                }
                else if (element != null && !element.HasElements)
                {
                    value = element.Value;
                }
                return new VError
                {
                    // 1 for an error, 0 for a warning.
                    CriticalCode = e.Severity == XmlSeverityType.Error ? "1" : "0",
                    XPath = path,
                    Value = value,
                    Message = e.Message
                };
            }
        }
    }
}
