using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share one registry, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Mono keeps HKEY_LOCAL_MACHINE in files under MONO_REGISTRY_PATH, which it reads once a
    /// process, when the registry is first used: this points it at a fresh temporary folder before
    /// that, and child processes inherit it.
    /// </summary>
    public static class TestRegistry
    {
        public const string Root = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\";

        static TestRegistry()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
        }

        /// <summary>Deletes the SOFTWARE\Solvimex tree, so that a test starts with none of it.</summary>
        public static void Reset()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Solvimex", false);
        }

        /// <summary>Creates the key under Root and, unless value is null, the DWORD value name.</summary>
        public static void Create(string key, string name, int? value)
        {
            using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(Root + key))
            {
                if (value.HasValue)
                {
                    reg.SetValue(name, value.Value, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Reads a value under Root, or null. The key is closed at once: Mono keeps an open key's
        /// values in memory and would not see another handle's writes.
        /// </summary>
        public static object Read(string key, string name)
        {
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(Root + key))
            {
                return reg?.GetValue(name);
            }
        }
    }
}
