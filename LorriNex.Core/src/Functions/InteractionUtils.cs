/*
 * Builds a per-machine identifier for use as the encryption key in StringExtensions' EncryptSfText
 * and DecryptSfText. The raw ID comes from the registry MachineGuid on Windows, from
 * /etc/machine-id read through bash on Linux, or from the IOPlatformUUID reported by ioreg on
 * macOS. GetAesSafeMachineId then forces that ID to exactly 32 characters, so the key has the same
 * length on every platform.
 */
using System;
using LorriNex.Core.Enums;
using Microsoft.Win32;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for unique hardware-based ID generation and retrevial.
    /// </summary>
    public static class InteractionUtils
    {
        /// <summary>
        /// Returns the unmodified machine ID for the current platform.
        /// </summary>
        /// <returns>String ID.</returns>
        private static string GetMachineId()
        {
            return SharedFunctions.GetPlatformType() switch
            {
                CommonEnums.PlatformType.Mac => GetMacId(),
                CommonEnums.PlatformType.Windows => GetWindowsId(),
                CommonEnums.PlatformType.Linux => GetLinuxId(),
                _ => ""
            };
        }

        public static string GetAesSafeMachineId()
        {
            var baseId = GetMachineId();
            var id = "";

            // Takes the first 32 characters of the raw ID; if it is shorter, the missing positions
            // are filled from the 32-character fallback string at the same index. Example: a
            // 20-character ID keeps its 20 characters and adds fallback characters 20 to 31, while
            // a 36-character GUID is cut to its first 32.
            for (var i = 0; i < 32; i++)
            {
                if (i < baseId.Length)
                {
                    id += baseId[i];
                    continue;
                }
                id += "LorriNexToolsetGenericFallback!!"[i];
            }

            return id;
        }

        private static string GetLinuxId() => "cat /etc/machine-id".Bash();

        private static string GetWindowsId()
        {
            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
            return key?.GetValue("MachineGuid").ToString() ?? "";
        }

        private static string GetMacId() =>
            "ioreg -rd1 -c IOPlatformExpertDevice | awk '/IOPlatformUUID/ { split($0, line, \"\\\"\"); printf(\"%s\\n\", line[4]); }'".Bash();
    }
}
