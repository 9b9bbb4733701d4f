/*
 * Holds organization details and license fields for a view, persisting both through application
 * settings. LicInfo, Key and PC_Id read and write settings directly. Organization data round-trips
 * as JSON: SaveOrganization serializes OrganizationInfo into OrgInfoJson and stores it, and
 * LoadOrganization reads that string back and deserializes it into OrganizationInfo.
 */
using System.Text.Json;
using Mellano.ControlModule.Registration;

namespace ControleModule.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public Organization OrganizationInfo { get; set; }
        /// <summary>
        /// Each setter writes the setting and saves immediately, so every assignment is persisted
        /// on its own.
        /// </summary>
        public string LicInfo { get => Mellano.ControlModule.Properties.RegInfoSettings.Default.LicInfo;
            set
            {
                Mellano.ControlModule.Properties.RegInfoSettings.Default.LicInfo = value;
                Mellano.ControlModule.Properties.RegInfoSettings.Default.Save();
            }
        }
        public string Key { get => Mellano.ControlModule.Properties.RegInfoSettings.Default.Key; 
            set
            {
                Mellano.ControlModule.Properties.RegInfoSettings.Default.Key = value;
                Mellano.ControlModule.Properties.RegInfoSettings.Default.Save();
            }
        }
        public string PC_Id { get => Mellano.ControlModule.Properties.RegInfoSettings.Default.PC_Id; 
            set
            {
                Mellano.ControlModule.Properties.RegInfoSettings.Default.PC_Id = value;
                Mellano.ControlModule.Properties.RegInfoSettings.Default.Save();
            }
        }

        public MainViewModel()
        {
            OrganizationInfo = new Organization();
            
        }
        public string OrgInfoJson { get; set; }
        public void OrgToJson()
        {
            OrgInfoJson = JsonSerializer.Serialize(OrganizationInfo);
        }
        public void JsonToOrg()
        {
            // A null or empty string leaves the current OrganizationInfo in place instead of
            // attempting to parse.
            if (string.IsNullOrEmpty(OrgInfoJson))
            {
                return;
            }
            // Replaces the object outright, so references held to the previous OrganizationInfo
            // stop reflecting the view model.
            OrganizationInfo = JsonSerializer.Deserialize<Organization>(OrgInfoJson);
        }
        public void SaveOrganization()
        {
            OrgToJson();
            Mellano.ControlModule.Properties.OrgSettings.Default.Organization = OrgInfoJson;
            Mellano.ControlModule.Properties.OrgSettings.Default.Save();

        }
        public void LoadOrganization()
        {
            // With nothing stored yet, the empty Organization created by the constructor stays in
            // place.
            if (string.IsNullOrEmpty(Mellano.ControlModule.Properties.OrgSettings.Default.Organization))
            {
                return;
            }
            OrgInfoJson = Mellano.ControlModule.Properties.OrgSettings.Default.Organization;
            JsonToOrg();
        }
    }
}
