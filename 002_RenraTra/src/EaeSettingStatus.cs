/*
 * Reads and writes the EarphoneAudioEnhancementEnabled registry value through RegistrySetting and
 * maps it to a three-state enum. SetStatusEnabled first reads the current state with
 * GetEaeEnabledValue and writes only when the state differs. A failed write goes to
 * ErrorSetEaeRegistryValue, which shows a message and then shuts the application down.
 */
using System;

namespace RenraTra
{
    public class EaeSettingStatus
    {
        /// <summary>
        /// EAE注册表状态
        /// </summary>
        internal enum EnalbleDisableStatus
        {
            /// <summary>
            /// 禁用
            /// </summary>
            Disabled = 0,
            /// <summary>
            /// 启用
            /// </summary>
            Enabled = 1,
            /// <summary>
            /// 读取错误
            /// </summary>
            Error = -1
        }
        /// <summary>
        /// 设置EAE状态启用/禁用
        /// 参数:"true:启用;false:禁用"
        /// 返回值:"无"
        /// </summary>
        internal static void SetStatusEnabled(bool isEnabled)
        {
            if (isEnabled == false) //禁用EAE
            {
                // When the read returns Error, neither early return matches, so the requested
                // value is written anyway.
                if (GetEaeEnabledValue() == EnalbleDisableStatus.Disabled)
                {
                    return;
                }
                if (RegistrySetting.SetEaeRegValue("EarphoneAudioEnhancementEnabled", RegistrySetting.StatusDisabled) == false)
                {
                    ErrorSetEaeRegistryValue();
                }
            }
            else                  //启用EAE
            {
                if (GetEaeEnabledValue() == EnalbleDisableStatus.Enabled)
                {
                    return;
                }
                if (RegistrySetting.SetEaeRegValue("EarphoneAudioEnhancementEnabled", RegistrySetting.StatusEnabled) == false)
                {
                    ErrorSetEaeRegistryValue();
                }
            }
        }

        /// <summary>
        /// 查询EAE状态启用/禁用
        /// 参数:"无"
        /// 返回值:"EAE状态:启用/禁用"
        /// </summary>
        internal static EnalbleDisableStatus GetEaeEnabledValue()
        {
            // Any stored value equal to neither StatusEnabled nor StatusDisabled yields Error; the
            // value is read once per comparison, so up to two reads happen.
            if (RegistrySetting.GetEaeRegValue("EarphoneAudioEnhancementEnabled") == RegistrySetting.StatusEnabled)
            {
                return EnalbleDisableStatus.Enabled;
            }
            else if (RegistrySetting.GetEaeRegValue("EarphoneAudioEnhancementEnabled") == RegistrySetting.StatusDisabled)
            {
                return EnalbleDisableStatus.Disabled;
            }
            else   //错误
            {
                return EnalbleDisableStatus.Error;
            }
        }

        /// <summary>
        /// Called from SetStatusEnabled and from the settings UI when a registry write fails.
        /// </summary>
        internal static void ErrorSetEaeRegistryValue()
        {
            string str = RenraTra.Properties.Resources.Fail_Set_Reg;
            str += Environment.NewLine + "(Error:0x5163011)";
            ErrorProc.ErrorMessageShow(str);
            // Shutdown is requested only after the modal message box has been closed.
            System.Windows.Application.Current.Shutdown();
        }
    }
}
