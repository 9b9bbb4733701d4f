// Stand-in for the XSLT service of Mellano.VSAX3, the maker's validation library, which is not
// served: it hands on to XslCompiledTransform.
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Mellano.VSAX3.BL.Xsl
{
    public static class TransformService
    {
        /// <summary>Applies the stylesheet xsl to the document xml; the result is rewound.</summary>
        public static MemoryStream Transform(Stream xml, Stream xsl, XsltSettings settings)
        {
            var transform = new XslCompiledTransform();
            using (var xslReader = XmlReader.Create(xsl))
            {
                transform.Load(xslReader, settings, new XmlUrlResolver());
            }
            var result = new MemoryStream();
            using (var xmlReader = XmlReader.Create(xml))
            {
                transform.Transform(xmlReader, null, result);
            }
            result.Position = 0;
            return result;
        }
    }
}
