// Stand-in for the contract part of Mellano.VSAX3, the maker's validation library, which is not
// served: only the types and members that the program uses.
using System.Collections.Generic;
using Mellano.VSAX3.Contract.Xml.Schema.Schematron.Extensions;

namespace Mellano.VSAX3.Contract.Xml.Schema
{
    /// <summary>The kind of check; VSAX3 is the schema check.</summary>
    public enum EValidateType
    {
        VSAX3
    }

    /// <summary>The outcome of one check: one entry per message.</summary>
    public interface IVResult
    {
        ICollection<IVError> Errors { get; }
    }
}

namespace Mellano.VSAX3.Contract.Xml.Schema.Schematron.Extensions
{
    /// <summary>One validation message with the place it refers to.</summary>
    public interface IVError
    {
        string CriticalCode { get; }
        string ErrorCode { get; }
        string XPath { get; }
        string Value { get; }
        string IdDocName { get; }
        string IdDocValue { get; }
        string Message { get; }
    }

    /// <summary>The least severity reported; None reports every message.</summary>
    public enum EXmlSeverityType
    {
        None
    }
}
