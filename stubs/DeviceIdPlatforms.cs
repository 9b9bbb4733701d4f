// Stand-in for the DeviceId.Windows, DeviceId.Linux and DeviceId.Mac packages, which are not
// served: the platform builders, built on the components of DeviceId itself. Each applies only on
// its own operating system.
using System;
using System.IO;
using System.Linq;
using DeviceId.CommandExecutors;
using DeviceId.Components;
using Microsoft.Win32;

namespace DeviceId
{
    public static class PlatformDeviceIdBuilderExtensions
    {
        public static DeviceIdBuilder OnWindows(this DeviceIdBuilder builder, Action<WindowsDeviceIdBuilder> build)
        {
            if (OperatingSystem.IsWindows()) build(new WindowsDeviceIdBuilder(builder));
            return builder;
        }

        public static DeviceIdBuilder OnLinux(this DeviceIdBuilder builder, Action<LinuxDeviceIdBuilder> build)
        {
            if (OperatingSystem.IsLinux()) build(new LinuxDeviceIdBuilder(builder));
            return builder;
        }

        public static DeviceIdBuilder OnMac(this DeviceIdBuilder builder, Action<MacDeviceIdBuilder> build)
        {
            if (OperatingSystem.IsMacOS()) build(new MacDeviceIdBuilder(builder));
            return builder;
        }
    }

    public class WindowsDeviceIdBuilder(DeviceIdBuilder builder)
    {
        public WindowsDeviceIdBuilder AddProcessorId()
        {
            // This stub reads the PROCESSOR_IDENTIFIER environment variable, and gives an empty
            // string when it is not set, rather than reading the processor id through WMI.
            builder.AddComponent("ProcessorId", new DeviceIdComponent(() => Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? ""));
            return this;
        }

        public WindowsDeviceIdBuilder AddMotherboardSerialNumber()
        {
            // This stub reads the board's product name from the registry (BaseBoardProduct), not a
            // serial number, so two machines with the same board model give the same value.
            builder.AddComponent("MotherboardSerialNumber", new DeviceIdComponent(() =>
                Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\BIOS", "BaseBoardProduct", "")?.ToString() ?? ""));
            return this;
        }
    }

    public class LinuxDeviceIdBuilder(DeviceIdBuilder builder)
    {
        /// <summary>/proc/cpuinfo without its "MHz" lines, which change from one read to the next.</summary>
        public LinuxDeviceIdBuilder AddCpuInfo()
        {
            builder.AddComponent("CPUInfo", new DeviceIdComponent(() =>
                string.Join("\n", File.ReadLines("/proc/cpuinfo").Where(line => !line.Contains("MHz")))));
            return this;
        }

        public LinuxDeviceIdBuilder AddMotherboardSerialNumber()
        {
            builder.AddComponent("MotherboardSerialNumber", new FileContentsDeviceIdComponent("/sys/class/dmi/id/board_serial", false));
            return this;
        }
    }

    public class MacDeviceIdBuilder(DeviceIdBuilder builder)
    {
        public MacDeviceIdBuilder AddSystemDriveSerialNumber()
        {
            builder.AddComponent("SystemDriveSerialNumber", new CommandComponent("diskutil info / | awk '/Volume UUID/ {print $3}'", CommandExecutor.Bash));
            return this;
        }

        public MacDeviceIdBuilder AddPlatformSerialNumber()
        {
            builder.AddComponent("PlatformSerialNumber", new CommandComponent("ioreg -l | awk -F'\"' '/IOPlatformSerialNumber/ {print $4}'", CommandExecutor.Bash));
            return this;
        }
    }
}
