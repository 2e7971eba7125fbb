/*
 * Turns the on/off request from SaeMaxSettingUI into a registry write, reading the current value
 * first so an unchanged state is not rewritten. A failed write shows an error message and then
 * shuts the application down.
 */
using System;
using System.Windows;

namespace RenraTra
{
    public class SaeMaxSettingStatus
    {
        /// <summary>
        /// Members take the RegistrySetting values, so casting to int compares directly with
        /// StatusDisabled and StatusEnabled, and a missing value (-1) becomes Error.
        /// </summary>
        internal enum EnalbleDisableStatus
        {
            Disabled = RegistrySetting.StatusDisabled,
            Enabled = RegistrySetting.StatusEnabled,
            Error = RegistrySetting.NotRegValue
        }

        /// <summary>
        /// SAE MAX切替え有効無効
        /// </summary>
        /// <param name="isEnabled">有効にする場合true、無効にする場合false</param>
        internal static void SaeMaxSetStatusEnabled(bool isEnabled)
        {
            int status;
            if (isEnabled == false)
            {
                // When the stored state is Error, neither early return applies and a write is
                // attempted. SetSaeMaxRegValue only overwrites existing values, so for a missing
                // value that write fails and leads to the shutdown path.
                if ((int)(GetSaeMaxEnabledValue()) == RegistrySetting.StatusDisabled)
                {
                    return;
                }
                status = RegistrySetting.StatusDisabled;
            }
            else
            {
                if ((GetSaeMaxEnabledValue()) == EnalbleDisableStatus.Enabled)
                {
                    return;
                }
                status = RegistrySetting.StatusEnabled;
            }
            if (!RegistrySetting.SetSaeMaxRegValue("SpeakerAudioEnhancementMaximizerEnabled", status))
            {
                //レジストリ書り込みに失敗
                ErrorSetSaeRegistryValue();
            }
        }

        /// <summary>
        /// SAE MAX切り替え有効無効取得
        /// </summary>
        /// <returns>有効の場合：Enabledを返す</returns>
        internal static EnalbleDisableStatus GetSaeMaxEnabledValue()
        {
            // The registry may be read twice. Any stored number other than 0 or 1, such as 2, also
            // falls through to Error.
            if (RegistrySetting.GetSaeMaxRegValue("SpeakerAudioEnhancementMaximizerEnabled") == RegistrySetting.StatusEnabled)
            {
                return EnalbleDisableStatus.Enabled;
            }
            else if (RegistrySetting.GetSaeMaxRegValue("SpeakerAudioEnhancementMaximizerEnabled") == RegistrySetting.StatusDisabled)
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
            // The fixed code is appended on its own line after the resource text.
            errorLog = errorLog + Environment.NewLine + "(Error:0x5163012)";
            ErrorProc.ErrorMessageShow(errorLog);
            Application.Current.Shutdown();
        }

    }
}
