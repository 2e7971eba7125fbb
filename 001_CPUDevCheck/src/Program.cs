/*
 * Decides whether the machine has an Intel PCI device whose device number starts with 0F or 22,
 * then records that answer in an existing HKLM registry value. Main runs the WMI scan in
 * Check_ATOM_CPU first and passes its result to SetAsfNoTab, which only rewrites the value when
 * the key and value already exist.
 */
using Microsoft.Win32;
using System;
using System.Management;
using System.Security;
using System.Security.AccessControl;

namespace CPU_Dev_Check
{
    class Program
    {
        /// <summary>
        /// Path is relative to HKEY_LOCAL_MACHINE.
        /// </summary>
        const string RegLocalASF = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\AudioSourceFiltering\";
        const string ASFNoTab = "AudioSourceFilteringNoTab";
        // Only Intel's devices (vendor 8086) are checked.
        private const string VenIntel = @"PCI\VEN_8086&";
        /// <summary>
        /// Matched against the first two hex digits of the device number, so any Intel device
        /// whose number starts with these counts.
        /// </summary>
        private const string DevBayTrail = "0F";
        private const string DevBraswell = "22";

        static void Main(string[] args)
        {
            if (Check_ATOM_CPU())
            {
                SetAsfNoTab(true);
            }
            else
            {
                SetAsfNoTab(false);
            }
        }

        private static void SetAsfNoTab(bool noTab)
        {
            try
            {
                // Opened for querying and setting values only, since the method just reads and
                // overwrites one value.
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(RegLocalASF, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    // A missing key or value means nothing is written; the value is never created
                    // here.
                    if (subKey != null && subKey.GetValue(ASFNoTab) != null)
                    {
                        // Stored as a DWORD, so true becomes 1 and false becomes 0.
                        subKey.SetValue(ASFNoTab, noTab, RegistryValueKind.DWord);
                    }
                }
            }
            catch (SecurityException)
            {
                // The user does not have the permissions required to read from the registry key.
            }
        }

        private static bool Check_ATOM_CPU()
        {
            string instanceName;
            // Stays false when WMI returns no devices or none match.
            bool flagCheckPassed = false;

            ManagementObjectSearcher queryDrivers = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPSignedDriver Where DeviceID Like 'PCI%'");

            foreach (ManagementObject managementObject in queryDrivers.Get())
            {
                instanceName = (string)managementObject["DeviceID"];      // Device ID
                if (!instanceName.StartsWith(VenIntel))
                {
                    continue;
                }
                // The first 17 characters are exactly "PCI\VEN_8086&DEV_", so
                // "PCI\VEN_8086&DEV_0F31&SUBSYS..." becomes "0F31&SUBSYS...", which matches
                // DevBayTrail.
                instanceName = instanceName.Remove(0, 17);      // Remove junk characters
                if (instanceName.StartsWith(DevBayTrail))
                {
                    flagCheckPassed = true;
                    break;
                }

                if (instanceName.StartsWith(DevBraswell))
                {
                    flagCheckPassed = true;

                    break;
                }
            }

            return flagCheckPassed;
        }


    }
}
