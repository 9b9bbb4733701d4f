namespace Mellano.ControlModule.Properties
{
    /// <summary>
    /// Version values for the assembly. AssemblyVersion is also the version written into the
    /// reports, shown in the About window and compared with an update's.
    /// </summary>
    internal class AssemblyInfoHelper
    {
        internal const string AssemblyVersion = "4.31";
        internal const string AssemblyFileVersion = "4.31";
        internal const string AssemblyInformationalVersion = "4.31";
        internal const string AssemblyConfiguration = "Release";

    }
}
