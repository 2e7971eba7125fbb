/*
 * Applies the SAE and AVA on/off choices from SaeSettingUI to the SAE registry subkey. Both follow
 * the same steps: read the current value, return if it already matches, otherwise write, and on
 * failure show an error and shut the application down. The two values are independent here;
 * SaeSettingUI ties AVA's availability to SAE.
 */
using System;
using System.Windows;

namespace RenraTra
{
    public class SaeSettingStatus
    {
        /// <summary>
        /// Values mirror RegistrySetting's 1, 0 and -1 so the enum can be cast and compared with
        /// those constants. This is a separate type from SaeMaxSettingStatus.EnalbleDisableStatus,
        /// although the members match.
        /// </summary>
        internal enum EnalbleDisableStatus
        {
            Disabled = RegistrySetting.StatusDisabled,
            Enabled = RegistrySetting.StatusEnabled,
            Error = RegistrySetting.NotRegValue
        }

        /// <summary>
        /// SAE切替え有効無効
        /// </summary>
        /// <param name="isEnabled">有効にする場合true、無効にする場合false</param>
        internal static void SaeSetStatusEnabled(bool isEnabled)
        {
            int status;
            if (isEnabled == false)
            {
                // Skipping an unchanged write matters because the UI's ValueChanged handler can
                // also fire when InitializeSaeUI sets a slider from the stored value.
                if ((int)(GetSaeEnabledValue()) == RegistrySetting.StatusDisabled)
                {
                    return;
                }
                status = RegistrySetting.StatusDisabled;
            }
            else
            {
                if ((GetSaeEnabledValue()) == EnalbleDisableStatus.Enabled)
                {
                    return;
                }
                status = RegistrySetting.StatusEnabled;
            }
            // Returns false for a missing value, a missing key or a SecurityException, and each of
            // these ends in the error message and shutdown.
            if (!RegistrySetting.SetSaeRegValue("SpeakerAudioEnhancementEnabled", status))
            {
                //レジストリ書り込みに失敗
                ErrorSetSaeRegistryValue();
            }
        }

        /// <summary>
        /// SAE切り替え有効無効取得
        /// </summary>
        /// <returns>有効の場合：Enabledを返す</returns>
        internal static EnalbleDisableStatus GetSaeEnabledValue()
        {
            // The registry may be read twice: 1 gives Enabled, 0 gives Disabled, and -1 (missing)
            // or any other number gives Error.
            if (RegistrySetting.GetSaeRegValue("SpeakerAudioEnhancementEnabled") == RegistrySetting.StatusEnabled)
            {
                return EnalbleDisableStatus.Enabled;
            }
            else if (RegistrySetting.GetSaeRegValue("SpeakerAudioEnhancementEnabled") == RegistrySetting.StatusDisabled)
            {
                return EnalbleDisableStatus.Disabled;
            }
            // 有効無効未取得時はエラーにする
            return EnalbleDisableStatus.Error;
        }

        /// <summary>
        /// AVA切替え有効無効
        /// </summary>
        /// <param name="isEnabled">有効にする場合true、無効にする場合false</param>
        internal static void AvaSetStatusEnabled(bool isEnabled)
        {
            int status;
            if (isEnabled == false)
            {
                // Same skip-if-unchanged rule as SaeSetStatusEnabled, applied to the AVA value in
                // the same subkey.
                if ((int)(GetAvaEnabledValue()) == RegistrySetting.StatusDisabled)
                {
                    return;
                }
                status = RegistrySetting.StatusDisabled;
            }
            else
            {
                if ((GetAvaEnabledValue()) == EnalbleDisableStatus.Enabled)
                {
                    return;
                }
                status = RegistrySetting.StatusEnabled;
            }
            if (!RegistrySetting.SetSaeRegValue("AutoVolumeAdjustmentEnabled", status))
            {
                //レジストリ書り込みに失敗
                ErrorSetSaeRegistryValue();
            }
        }

        /// <summary>
        /// AVA切り替え有効無効取得
        /// </summary>
        /// <returns>有効の場合：Enabledを返す</returns>
        internal static EnalbleDisableStatus GetAvaEnabledValue()
        {
            if (RegistrySetting.GetSaeRegValue("AutoVolumeAdjustmentEnabled") == RegistrySetting.StatusEnabled)
            {
                return EnalbleDisableStatus.Enabled;
            }
            else if (RegistrySetting.GetSaeRegValue("AutoVolumeAdjustmentEnabled") == RegistrySetting.StatusDisabled)
            {
                return EnalbleDisableStatus.Disabled;
            }
            // 有効無効未取得時はエラーにする
            return EnalbleDisableStatus.Error;
        }


        /// <summary>
        /// レジストリ値設定失敗時エラーを表示してアプリケーションを終了する
        /// </summary>
        internal static void ErrorSetSaeRegistryValue()
        {
            string errorLog = Properties.Resources.Fail_Set_Reg;
            errorLog = errorLog + Environment.NewLine + "(Error:0x5163012)";
            ErrorProc.ErrorMessageShow(errorLog);
            // Shutdown is requested after the message has been shown; the calling setter returns
            // right after this.
            Application.Current.Shutdown();
        }
    }
}
