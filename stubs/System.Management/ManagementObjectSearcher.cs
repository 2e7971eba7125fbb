// Stand-in for the Windows WMI service: it answers CPUDevCheck's query for PCI devices from the
// Linux folder /sys/bus/pci/devices, or from the folder that PCI_DEVICES_DIR names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string deviceIdPrefix;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            // Only the form "DeviceID Like '<prefix>%'" is served; without it every device matches.
            Match like = Regex.Match(queryString, @"DeviceID\s+Like\s+'([^'%]*)%'", RegexOptions.IgnoreCase);
            deviceIdPrefix = like.Success ? like.Groups[1].Value : "";
        }

        public IEnumerable<ManagementObject> Get()
        {
            string root = Environment.GetEnvironmentVariable("PCI_DEVICES_DIR") ?? "/sys/bus/pci/devices";
            var found = new List<ManagementObject>();
            foreach (string dir in Directory.GetDirectories(root))
            {
                // PCI\VEN_8086&DEV_0F04&SUBSYS_<device><vendor>&REV_<revision>\<folder name>
                string deviceId = string.Format(@"PCI\VEN_{0}&DEV_{1}&SUBSYS_{2}{3}&REV_{4}\{5}",
                    Hex(dir, "vendor", 4), Hex(dir, "device", 4), Hex(dir, "subsystem_device", 4),
                    Hex(dir, "subsystem_vendor", 4), Hex(dir, "revision", 2), Path.GetFileName(dir));
                if (deviceId.StartsWith(deviceIdPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    var device = new ManagementObject();
                    device["DeviceID"] = deviceId;
                    found.Add(device);
                }
            }
            return found;
        }

        // Reads a file such as "0x8086" and gives its number in upper-case hex of the given width.
        private static string Hex(string dir, string file, int digits)
        {
            string text = File.ReadAllText(Path.Combine(dir, file)).Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(2);
            }
            return int.Parse(text, NumberStyles.HexNumber).ToString("X" + digits);
        }
    }
}
