/*
 * Builds an identifier for the current machine from hardware serials chosen per operating system,
 * then hashes it with SHA-256, so the result is 64 uppercase hex characters whatever the raw
 * values are.
 */
using DeviceId;
using Mellano.ControlModule.Properties;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Mellano.ControlModule.Registration
{
    public static class PCInfo
    {
        public static string GetDeviceId()
        {
            // Windows uses the processor ID and motherboard serial, Linux the CPU info and
            // motherboard serial, and macOS the system drive and platform serials; ToString
            // returns the builder's combined string.
            var deviceId = new DeviceIdBuilder()
            .OnWindows(windows => windows
                .AddProcessorId()
                .AddMotherboardSerialNumber())
            .OnLinux(linux => linux
                .AddCpuInfo()
                .AddMotherboardSerialNumber())
            .OnMac(mac => mac
                .AddSystemDriveSerialNumber().AddPlatformSerialNumber())
            .ToString();

            // Encoding.ASCII turns any non-ASCII character into '?' before hashing.
            byte[] bs = Encoding.ASCII.GetBytes(deviceId);
            using (SHA256Managed sha256 = new SHA256Managed())
            {
                byte[] hash = sha256.ComputeHash(bs);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                // SHA-256 gives 32 bytes and X2 writes two characters per byte, so sb holds 64
                // characters and the 800 limit never shortens it.
                deviceId = sb.ToString().Substring(0, Math.Min(800, sb.Length));
            }

            return deviceId;
        }
    }
}
