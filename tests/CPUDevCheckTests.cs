using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class CPUDevCheckTests
    {
        public CPUDevCheckTests()
        {
            TestRegistry.Reset();
        }

        /// <summary>
        /// Runs CPUDevCheck.exe under Mono as its users do, with PCI_DEVICES_DIR at a folder that
        /// holds one device; a null value is one that the key lacks.
        /// </summary>
        [Theory]
        [InlineData("0x8086", "0x0f04", 0, 1)]      // Bay Trail
        [InlineData("0x8086", "0x2284", 0, 1)]      // Braswell
        [InlineData("0x1af4", "0x1041", 1, 0)]      // neither
        [InlineData("0x10de", "0x0fc6", 0, 0)]      // another vendor's device numbered 0F..
        [InlineData("0x8086", "0x0f04", null, null)] // the program never creates the value
        public void SetsNoTabFromThePciDevices(string vendor, string device, int? before, int? after)
        {
            TestRegistry.Create("AudioSourceFiltering", "AudioSourceFilteringNoTab", before);
            string devices = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string dir = Path.Combine(devices, "0000:00:02.0");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "vendor"), vendor + "\n");
            File.WriteAllText(Path.Combine(dir, "device"), device + "\n");
            File.WriteAllText(Path.Combine(dir, "subsystem_vendor"), "0x1043\n");
            File.WriteAllText(Path.Combine(dir, "subsystem_device"), "0x1f1d\n");
            File.WriteAllText(Path.Combine(dir, "revision"), "0x0e\n");

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CPUDevCheck.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["PCI_DEVICES_DIR"] = devices;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }

            Assert.Equal(after, (int?)TestRegistry.Read("AudioSourceFiltering", "AudioSourceFilteringNoTab"));
        }
    }
}
