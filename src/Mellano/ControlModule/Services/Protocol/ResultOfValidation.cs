/*
 * Carries the outcome of validating one file: the file's name, whether it passed, and where its
 * protocol was written, with the protocol's file name taken from that location.
 */
using Mellano.ControlModule.Contract;
using System.IO;

namespace Mellano.ControlModule.Services.Protocol
{
    class ResultOfValidation : IResultOfValidation
    {
        public string FileName
        {
            get;
            set;
        }

        public bool IsValid
        {
            get;
            set;
        }

        public string ProtocolUri
        {
            get;
            set;
        }

        public string ProtocolName
        {
            get;
            set;
        }
        
        public ResultOfValidation(string fileName, bool isValid, string protocolUri)
        {
            FileName = fileName;
            IsValid = isValid;
            ProtocolUri = protocolUri;
            // Path.GetFileName keeps only the last segment, so "C:\out\a_protocol.xml" gives
            // "a_protocol.xml"; the setters are public, and ProtocolName is not recomputed if
            // ProtocolUri changes later.
            ProtocolName = Path.GetFileName(protocolUri);
        }
    }
}
