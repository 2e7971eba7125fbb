/*
 * Reads and writes DWORD settings under HKEY_LOCAL_MACHINE, with one subkey per feature group
 * (ASF, EAE, SAE, SAE MAX, CV) and a flag on the parent key. Each group has three helpers: a
 * setter that only overwrites a value that already exists, a default writer that creates the
 * subkey and stores first-run values, and a getter that returns NotRegValue (-1) when the key or
 * value is absent. The status classes use the getters to read the current state and the setters to
 * change it. When a getter reports a missing value, the UI writes the defaults and then reads
 * again.
 */
using Microsoft.Win32;
using System.Security.AccessControl;

namespace RenraTra
{
    /// <summary>
    /// All members are static and the class keeps no state; each call opens and disposes its own
    /// registry handle.
    /// </summary>
    public class RegistrySetting
    {
        /// <summary>
        /// Value names inside the feature subkeys. SaeSettingStatus and SaeMaxSettingStatus pass
        /// the same names as string literals, so renaming a value here must be repeated there.
        /// </summary>
        public const string RegAsfEnableDisable = "AudioSourceFilteringEnabled";
        public const string RegAsfVoiceVolume = "AudioSourceFilteringMainLevel";
        public const string RegAsfBgmVolume = "AudioSourceFilteringBackLevel";
        public const string RegEaeEnableDisable = "EarphoneAudioEnhancementEnabled";
        public const string RegSaeEnableDisable = "SpeakerAudioEnhancementEnabled";
        public const string RegAvaEnableDisable = "AutoVolumeAdjustmentEnabled";
        public const string RegCvEnableDisable  = "ClearVoiceEnabled";
        public const string RegCvModeCheck = "ClearVoiceModeChecked";
        public const string RegSaeMaxEnableDisable = "SpeakerAudioEnhancementMaximizerEnabled";
        /// <summary>
        /// This flag lives in the ASF subkey, not in a subkey of its own; GetLimitationHideFlag and
        /// SetLimitationHideFlag both use that key.
        /// </summary>
        public const string RegLimitationHide = "LimitationHideChecked";

        /// <summary>
        /// Level range for the ASF voice and background values is 0 to 20, with 10 as the middle;
        /// the ASF default writer stores the maximum for both.
        /// </summary>
        public const int AsfVoiceStatusMax = 20;
        public const int AsfVoiceStatusMiddle = 10;
        public const int AsfVoiceStatusNone = 0;
        public const int AsfBgmStatusMax = 20;
        public const int AsfBgmStatusMiddle = 10;
        public const int AsfBgmStatusNone = 0;
        /// <summary>
        /// On/off encoding for every Enabled value: 1 is on, 0 is off. NotRegValue (-1) marks a
        /// missing key or value and becomes the Error member of the status enums, so it must stay
        /// outside the 0/1 range.
        /// </summary>
        public const int StatusEnabled = 1;
        public const int StatusDisabled = 0;
        public const int NotRegValue = -1;

        // ローカルマシン上のValue
        private const string RegLocalTAE = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement";
        /// <summary>
        /// Feature subkeys below the parent key named by RegLocalTAE; the parent itself is read
        /// only for the SAESupport flag.
        /// </summary>
        private const string RegLocalASF = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\AudioSourceFiltering\";
        private const string RegLocalEAE = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\EarphoneAudioEnhancement\";
        private const string RegLocalSAE = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\SpeakerAudioEnhancement\";
        private const string RegLocalSAEMAX = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\SpeakerAudioEnhancementMaximizer\";
        private const string RegLocalCV = @"SOFTWARE\Solvimex\SOLVIMEXAudioEnhancement\ClearVoice\";
        /// <summary>
        /// ASFレジストリ書換
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        public static bool SetAsfRegValue(string name, int value)
        {
            bool ret = false;
            try
            {
                // The key is opened with query and set rights only. A missing subkey yields null,
                // which gives false rather than an exception.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalASF, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    // The value must already exist; a name not present in the key is never created
                    // here. Example: SetAsfRegValue(RegAsfVoiceVolume, 10) writes only if that
                    // value is already stored, otherwise it returns false.
                    if (reg != null && reg.GetValue(name) != null)
                    {
                        // Stored as a DWORD, the kind that the getters cast back to int.
                        reg.SetValue(name, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch(System.Security.SecurityException)
            {
                // A SecurityException while opening or writing is reported as false, the same
                // result as a missing value.
                return false;
            }
            return ret;
        }

        /// <summary>
        /// EAEレジストリ書換
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        public static bool SetEaeRegValue(string name, int value)
        {
            bool ret = false;
            try
            {
                // Same steps as SetAsfRegValue on the EAE subkey: it overwrites only an existing
                // value and returns false for a missing key, a missing value or a
                // SecurityException.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalEAE, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    if (reg != null && reg.GetValue(name) != null)
                    {
                        reg.SetValue(name, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return ret;
        }

        /// <summary>
        /// SAEレジストリ書換
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        public static bool SetSaeRegValue(string name, int value)
        {
            bool ret = false;
            try
            {
                // SaeSettingStatus uses this for both the SAE and the AVA value, since both live
                // in this subkey; the existing-value-only rule applies to each.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalSAE, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    if (reg != null && reg.GetValue(name) != null)
                    {
                        reg.SetValue(name, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return ret;
        }

        /// <summary>
        /// CVレジストリ書換
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        public static bool SetCvRegValue(string name, int value)
        {
            bool ret = false;
            try
            {
                // Same steps as SetAsfRegValue on the CV subkey.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalCV, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    if (reg != null && reg.GetValue(name) != null)
                    {
                        reg.SetValue(name, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return ret;
        }

        /// <summary>
        /// SAE MAXレジストリ書換
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="value">値</param>
        public static bool SetSaeMaxRegValue(string name, int value)
        {
            bool ret = false;
            try
            {
                // Called by SaeMaxSettingStatus. A missing maximizer value makes this return
                // false, and the caller turns that into an error and shutdown.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalSAEMAX, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue))
                {
                    if (reg != null && reg.GetValue(name) != null)
                    {
                        reg.SetValue(name, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return ret;
        }

        /// <summary>
        /// レジストリ書込(初回起動時、ASF)
        /// </summary>
        public static bool SetAsfRegDefaultValue()
        {
            try
            {
                // CreateSubKey opens the subkey or creates it, so this works on first run.
                // Existing values are overwritten, not merged: calling it again resets ASF to off
                // with both levels at 20.
                using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(RegLocalASF, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    reg.SetValue(RegAsfEnableDisable, RegistrySetting.StatusDisabled, RegistryValueKind.DWord);
                    reg.SetValue(RegAsfVoiceVolume, RegistrySetting.AsfVoiceStatusMax, RegistryValueKind.DWord);
                    reg.SetValue(RegAsfBgmVolume, RegistrySetting.AsfBgmStatusMax, RegistryValueKind.DWord);

                    return true;
                }
            }
            catch (System.Security.SecurityException)
            {
                // A SecurityException during the create or the writes gives false.
                return false;
            }
        }

        /// <summary>
        /// レジストリ書込(初回起動時、EAE)
        /// </summary>
        public static bool SetEaeRegDefaultValue()
        {
            try
            {
                // Writes only the EAE enable value, set to off.
                using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(RegLocalEAE, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    reg.SetValue(RegEaeEnableDisable, RegistrySetting.StatusDisabled, RegistryValueKind.DWord);

                    return true;
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// レジストリ書込(初回起動時、SAE)
        /// </summary>
        public static bool SetSaeRegDefaultValue()
        {
            try
            {
                // Writes the SAE and AVA values together, both on (1).
                using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(RegLocalSAE, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    reg.SetValue(RegSaeEnableDisable, RegistrySetting.StatusEnabled, RegistryValueKind.DWord);
                    reg.SetValue(RegAvaEnableDisable, RegistrySetting.StatusEnabled, RegistryValueKind.DWord);

                    return true;
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// レジストリ書込(初回起動時、CV)
        /// </summary>
        public static bool SetCvRegDefaultValue()
        {
            try
            {
                // CV starts off, with its mode flag on.
                using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(RegLocalCV, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    reg.SetValue(RegCvEnableDisable, RegistrySetting.StatusDisabled, RegistryValueKind.DWord);
                    reg.SetValue(RegCvModeCheck, RegistrySetting.StatusEnabled, RegistryValueKind.DWord);

                    return true;
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// レジストリ書込(初回起動時、SAE_MAX)
        /// </summary>
        public static bool SetSaeMaxRegDefaultValue()
        {
            try
            {
                // The maximizer default is on.
                using (RegistryKey reg = Registry.LocalMachine.CreateSubKey(RegLocalSAEMAX, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    reg.SetValue(RegSaeMaxEnableDisable, RegistrySetting.StatusEnabled, RegistryValueKind.DWord);

                    return true;
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// ASFレジストリ値取得
        /// </summary>
        /// <param name="name">項目名</param>
        /// <returns>値</returns>
        public static int GetAsfRegValue(string name)
        {
            // Opened read-only. Returns the stored DWORD as int, or NotRegValue (-1) when the
            // subkey or value is missing, so a stored 0 and a missing value stay distinguishable.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalASF))
            {
                if (reg != null && reg.GetValue(name) != null)
                {
                    // The value is read a second time for the result. The cast expects a DWORD,
                    // the kind the setters and default writers store.
                    return (int)reg.GetValue(name);
                }
            }
            return RegistrySetting.NotRegValue;
        }

        /// <summary>
        /// EAEレジストリ値取得
        /// </summary>
        /// <param name="name">項目名</param>
        /// <returns>値</returns>
        public static int GetEaeRegValue(string name)
        {
            // Same lookup as GetAsfRegValue on the EAE subkey.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalEAE))
            {
                if (reg != null && reg.GetValue(name) != null)
                {
                    return (int)reg.GetValue(name);
                }
            }
            return RegistrySetting.NotRegValue;
        }

        /// <summary>
        /// SAEレジストリ値取得
        /// </summary>
        /// <param name="name">項目名</param>
        /// <returns>値</returns>
        public static int GetSaeRegValue(string name)
        {
            // Same lookup on the SAE subkey; both the SAE and the AVA values are read from here.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalSAE))
            {
                if (reg != null && reg.GetValue(name) != null)
                {
                    return (int)reg.GetValue(name);
                }
            }
            return RegistrySetting.NotRegValue;
        }

        /// <summary>
        /// CVレジストリ値取得
        /// </summary>
        /// <param name="name">項目名</param>
        /// <returns>値</returns>
        public static int GetCvRegValue(string name)
        {
            // Same lookup on the CV subkey.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalCV))
            {
                if (reg != null && reg.GetValue(name) != null)
                {
                    return (int)reg.GetValue(name);
                }
            }
            return RegistrySetting.NotRegValue;
        }

        /// <summary>
        /// SAE MAXレジストリ値取得
        /// </summary>
        /// <param name="name">項目名</param>
        /// <returns>値</returns>
        public static int GetSaeMaxRegValue(string name)
        {
            // Same lookup on the maximizer subkey. A missing value gives -1, which
            // SaeMaxSettingStatus maps to Error.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalSAEMAX))
            {
                if (reg != null && reg.GetValue(name) != null)
                {
                    return (int)reg.GetValue(name);
                }
            }
            return RegistrySetting.NotRegValue;
        }

        /// <summary>
        /// SAEサポート有無
        /// </summary>
        /// <returns>true：サポート、false：未サポート</returns>
        public static bool GetSaeSupportFlag()
        {
            bool retValue = false;
            // Reads the parent key, not a feature subkey. A missing key, a missing value or any
            // number other than 1 all mean unsupported; RightPaneFactory then shows the maximizer
            // pane instead of the SAE pane.
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalTAE))
            {
                if (reg != null && reg.GetValue("SAESupport") != null)
                {
                    int supportFlag = (int)reg.GetValue("SAESupport");
                    if (supportFlag == StatusEnabled)
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// ASFサポート有無
        /// </summary>
        /// <returns>true：サポート、false：未サポート</returns>
        public static bool GetAsfSupportFlag()
        {
            // Inverted default: ASF counts as supported unless the NoTab value exists and equals
            // 1. A missing key, or a value of 0 or 2, leaves the result true.
            bool retValue = true;
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalASF))
            {
                if (reg != null && reg.GetValue("AudioSourceFilteringNoTab") != null)
                {
                    int supportFlag = (int)reg.GetValue("AudioSourceFilteringNoTab");
                    if (supportFlag == StatusEnabled)
                    {
                        retValue = false;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// 利用制限(子供を守る)有無
        /// </summary>
        /// <returns>true：あり、false：なし</returns>
        public static bool GetLimitationHideFlag()
        {
            // True only when the value stored in the ASF subkey equals 1; an absent value or any
            // other number gives false.
            bool retValue = false;
            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalASF))
            {
                if (reg != null && reg.GetValue(RegLimitationHide) != null)
                {
                    int limitationFlag = (int)reg.GetValue(RegLimitationHide);
                    if (limitationFlag == StatusEnabled)
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// 利用制限フラグをレジストリに保存
        /// </summary>
        /// <param name="value"></param>
        public static bool SetLimitationHideFlag(int value)
        {
            bool ret = false;
            try
            {
                // Unlike the other setters this creates the value when it is missing; a missing
                // key or a SecurityException returns false.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(RegLocalASF, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // Any int is stored exactly as given. GetLimitationHideFlag treats every value
                    // other than 1 as false, so storing 2 reads back as false.
                    if (reg != null)
                    {
                        reg.SetValue(RegLimitationHide, value, RegistryValueKind.DWord);
                        ret = true;
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            return ret;
        }
    }
}
