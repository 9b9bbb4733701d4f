namespace Mellano.ControlModule.Properties
{
    /// <summary>
    /// Version values for the assembly. They should match the "4.31" written into the reports.
    /// </summary>
    internal class AssemblyInfoHelper
    {
        internal const string AssemblyVersion = "4.31";
        internal const string AssemblyFileVersion = "4.31";
        internal const string AssemblyInformationalVersion = "4.31";
        internal const string AssemblyConfiguration = "Release";

    }
}
