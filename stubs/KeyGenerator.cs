// Stand-in for KeyGenerator, the licence key library, which is not served. It is a licence check
// that refuses every key: no key passes it.
using System;

namespace KeyGenerator
{
    public class SystemVarible
    {
        public bool IsValidate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class KeyGeneration
    {
        /// <summary>Always refuses: IsValidate stays false.</summary>
        public SystemVarible CheckValidLicKey(string regKey, string systemKey, string password)
        {
            return new SystemVarible { IsValidate = false };
        }
    }
}
