/*
 * Holds a set of string properties, each starting as an empty string rather than null, plus a
 * Check method that reports whether an organization has been saved in the application settings.
 */
using Mellano.ControlModule.Properties;
using System;
using System.Text.Json;
using System.Xml.Serialization;

namespace Mellano.ControlModule.Registration
{
    [Serializable]
    public class Organization
    {
        /// <summary>
        /// Reads only the stored OrgSettings value and ignores this instance's properties, so an
        /// object filled in but not saved still returns false.
        /// </summary>
        public bool Check()
        {
            if (string.IsNullOrEmpty(OrgSettings.Default.Organization))
            {
                return false;
            }
            return true;
        }

        public string Naimenovanie { get; set; } = "";

        public string INN { get; set; } = "";

        public string KPP { get; set; } = "";

        public string OKATO { get; set; } = "";

        public string OKTMO { get; set; } = "";

        public string FIORuk { get; set; } = "";

        public string DolRuk { get; set; } = "";

        public string NomerDog { get; set; } = "";

        public string DataDog { get; set; } = "";

        public string FIOKontLica { get; set; } = "";

        public string TelefonKontLica { get; set; } = "";

        public string ElAddressKontLica { get; set; } = "";

        public string NalOrganPolDan { get; set; } = "";

    }
}
