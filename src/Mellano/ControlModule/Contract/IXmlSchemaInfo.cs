namespace Mellano.ControlModule.Contract
{
    /// <summary>
    /// What is known of a report's schema: the schema itself (null when none was found) and the
    /// report's form code, name, period and year.
    /// </summary>
    public interface IXmlSchemaInfo
    {
        byte[] XmlSchema { get; }
        string XmlSchemaKND { get; }
        string XmlSchemaDescription { get; }
        string XmlSchemaPeriod { get; }
        string XmlSchemaYear { get; }
    }
}
