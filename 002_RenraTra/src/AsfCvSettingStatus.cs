/*
 * Turns the results of the ASF/CV settings screen into registry values through RegistrySetting.
 * Three on/off flags are kept: AudioSourceFilteringEnabled, ClearVoiceEnabled and
 * ClearVoiceModeChecked. A volume preset is stored as a pair of voice and background levels. Each
 * setter reads the current value first and skips the write when it already matches. A failed write
 * goes to ErrorSetAsfCvRegistryValue, which shows a message and shuts the application down. The
 * getters map raw values back to enums and return Error for anything else.
 */
using Microsoft.Win32;
using System;

namespace RenraTra
{
	/*AsfCvSettingUI.xamlで、制御される動作確認操作結果から
	ドライバ(サービス)にする設定を行う
	ここでは、有効・無効・音量のパターンについて記述*/
	public class AsfCvSettingStatus
	{
		#region 有効、無効の操作に関する定義
		/// <summary>
		/// 有効無効状態列挙型
		/// </summary>
		internal enum EnalbleDisableStatus
		{
			Disabled = 0,
			Enabled = 1,
			/// <summary>
			/// Returned by the getters when the stored value is neither StatusEnabled nor
			/// StatusDisabled.
			/// </summary>
			Error = -1
		}

		#region AudioSourceFilteringParameters に対する設定
		/// <summary>
		/// AudioSourceFilteringParameter有効無効状態設定
		/// </summary>
		/// <param name="isEnabled">有効ならtrue、無効ならfalse</param>
		internal static void SetAsfStatusEnabled(bool isEnabled)
		{
			// If the current value reads as Error, neither early return applies, so the requested
			// value is always written.
			int value;

			//無効のとき
			if (isEnabled == false)
			{
				//すでに無効になっていたら、値を変えない
				if (GetAsfEnabledValue() == EnalbleDisableStatus.Disabled)
					return;
				//無効：0
				else
					value = RegistrySetting.StatusDisabled;
			}
			//有効のとき
			else
			{
				//すでに有効になっていたら、値を変えない
				if (GetAsfEnabledValue() == EnalbleDisableStatus.Enabled)
					return;
				//有効：1
				else
					value = RegistrySetting.StatusEnabled;
			}

			// ASF flags go through SetAsfRegValue and the ClearVoice flags through SetCvRegValue,
			// so the two groups are written to separate places.
			if (!RegistrySetting.SetAsfRegValue("AudioSourceFilteringEnabled", value))
				ErrorSetAsfCvRegistryValue();
		}

		//AudioSourceFilteringEnabledに入っている値を返す
		internal static EnalbleDisableStatus GetAsfEnabledValue()
		{
			//取ってき値を返す
			if (RegistrySetting.GetAsfRegValue("AudioSourceFilteringEnabled") == RegistrySetting.StatusEnabled)
				return EnalbleDisableStatus.Enabled;
			else if (RegistrySetting.GetAsfRegValue("AudioSourceFilteringEnabled") == RegistrySetting.StatusDisabled)
				return EnalbleDisableStatus.Disabled;

			// Any stored value other than the two status constants ends here. The Loaded handler
			// treats that as a reason to rewrite defaults. Each branch above reads the registry
			// again rather than reusing the first read.
			return EnalbleDisableStatus.Error;
		}
		#endregion

		#region ClearVoiceParametersに対する設定
		/// <summary>
		/// ClearVoiceParameter有効無効状態設定
		/// </summary>
		/// <param name="isEnabled">有効ならtrue、無効ならfalse</param>
		internal static void SetCvStatusEnabled(bool isEnabled)
		{
			int value;

			//無効のとき
			if (isEnabled == false)
			{
				//すでに無効になっていたら、値を変えない
				if (GetCvEnabledValue() == EnalbleDisableStatus.Disabled)
					return;
				//無効：0
				else
					value = RegistrySetting.StatusDisabled;
			}
			//有効のとき
			else
			{
				//すでに有効になっていたら、値を変えない
				if (GetCvEnabledValue() == EnalbleDisableStatus.Enabled)
					return;
				//有効：1
				else
					value = RegistrySetting.StatusEnabled;
			}

			// Same read-then-write pattern as the ASF flag, but applied to ClearVoiceEnabled.
			if (!RegistrySetting.SetCvRegValue("ClearVoiceEnabled", value))
				ErrorSetAsfCvRegistryValue();
		}

		//ClearVoiceEnabledに入っている値を返す
		internal static EnalbleDisableStatus GetCvEnabledValue()
		{
			//取ってき値を返す
			if (RegistrySetting.GetCvRegValue("ClearVoiceEnabled") == RegistrySetting.StatusEnabled)
				return EnalbleDisableStatus.Enabled;
			else if (RegistrySetting.GetCvRegValue("ClearVoiceEnabled") == RegistrySetting.StatusDisabled)
				return EnalbleDisableStatus.Disabled;

			return EnalbleDisableStatus.Error;
		}

		/// <summary>
		/// ClearVoiceCheckBoxの有効・無効を設定(ドライバの設定ではない)
		/// </summary>
		/// <param name="isEnabled">有効ならtrue、無効ならfalse</param>
		internal static void SetCvCheckBoxStatusEnabled(bool isEnabled)
		{
			int value;

			//無効のとき
			if (isEnabled == false)
			{
				//すでに無効になっていたら、値を変えない
				if (GetCvCheckBoxEnabledValue() == EnalbleDisableStatus.Disabled)
					return;
				//無効：0
				else
					value = RegistrySetting.StatusDisabled;
			}
			//有効のとき
			else
			{
				//すでに有効になっていたら、値を変えない
				if (GetCvCheckBoxEnabledValue() == EnalbleDisableStatus.Enabled)
					return;
				//有効：1
				else
					value = RegistrySetting.StatusEnabled;
			}

			// ClearVoiceModeChecked stores the checkbox state and is read back by the UI to choose
			// between the ClearVoice and ASF paths.
			if (!RegistrySetting.SetCvRegValue("ClearVoiceModeChecked", value))
				ErrorSetAsfCvRegistryValue();
		}

		//有効・無効状態を返す
		internal static EnalbleDisableStatus GetCvCheckBoxEnabledValue()
		{
			//取ってき値を返す
			if (RegistrySetting.GetCvRegValue("ClearVoiceModeChecked") == RegistrySetting.StatusEnabled)
				return EnalbleDisableStatus.Enabled;
			else if (RegistrySetting.GetCvRegValue("ClearVoiceModeChecked") == RegistrySetting.StatusDisabled)
				return EnalbleDisableStatus.Disabled;

			return EnalbleDisableStatus.Error;
		}
		#endregion
		#endregion

		#region 音量に関する定義

		#region AudioSourceFilteringParametersに関する定義
		/// <summary>
		/// 音声ファイルに定義された列挙子
		/// </summary>
		internal enum VolumeType
		{
			/// <summary>
			/// These numbers double as volume slider positions: the UI casts the slider value to
			/// int and passes it to SetAsfCvVolumeStatus, and it casts the result of
			/// GetAsfCvVolumeStatus back to a slider value.
			/// </summary>
			BgmNone = 0,
			BgmMiddle = 1,
			VoiceMiddle = 2,
			VoiceNone = 3,
			Normal = 4,
			Error = -1
		}
		/// <summary>
		/// ボイス・バックグラウンドミュージックのレジストリ値を変更
		/// </summary>
		/// <param name="type">音声ファイルに定義された列挙子</param>
		internal static void SetAsfCvVolumeStatus(int type)
		{
			// Each preset lowers at most one side. For example, VoiceMiddle (2) writes
			// AsfVoiceStatusMiddle for the voice and AsfBgmStatusMax for the background.
			switch (type)
			{
				case (int)VolumeType.VoiceNone:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusNone, RegistrySetting.AsfBgmStatusMax);
					break;

				case (int)VolumeType.VoiceMiddle:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusMiddle, RegistrySetting.AsfBgmStatusMax);
					break;

				case (int)VolumeType.BgmMiddle:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusMax, RegistrySetting.AsfBgmStatusMiddle);
					break;

				case (int)VolumeType.BgmNone:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusMax, RegistrySetting.AsfBgmStatusNone);
					break;
				
				case (int)VolumeType.Normal:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusMax, RegistrySetting.AsfBgmStatusMax);
					break;

				// Error (-1) and any number outside 0 to 4 write the same pair as Normal.
				default:
					SetVoiceBgmStatus(RegistrySetting.AsfVoiceStatusMax, RegistrySetting.AsfBgmStatusMax);
					break;
			}
		}

		//ボイス・バックグラウンド値をセット
		private static void SetVoiceBgmStatus(int voicevalue, int bgmvalue)
		{
			//各々、0～20のint値
			if (!RegistrySetting.SetAsfRegValue("AudioSourceFilteringMainLevel", voicevalue))
				ErrorSetAsfCvRegistryValue();

			//各々、0～20のint値
			if (!RegistrySetting.SetAsfRegValue("AudioSourceFilteringBackLevel", bgmvalue))
				ErrorSetAsfCvRegistryValue();
		}

		//ボイス・バックグラウンド(ASF/CV)の値で定義される種類を返す
		internal static VolumeType GetAsfCvVolumeStatus()
		{
			//ボイス
			int voice = RegistrySetting.GetAsfRegValue("AudioSourceFilteringMainLevel");
			// NotRegValue from either level read is treated as a read failure.
			if (voice == RegistrySetting.NotRegValue)
				return VolumeType.Error;
			//バックグラウンド
			int bgm = RegistrySetting.GetAsfRegValue("AudioSourceFilteringBackLevel");
			// Voice is checked first, so an unreadable voice level returns before the background
			// level is read.
			if (bgm == RegistrySetting.NotRegValue)
				return VolumeType.Error;

			//ボイスを消す
			if ((voice == RegistrySetting.AsfVoiceStatusNone) && (bgm == RegistrySetting.AsfBgmStatusMax)) return VolumeType.VoiceNone;
			//ボイスを弱める
			if ((voice == RegistrySetting.AsfVoiceStatusMiddle) && (bgm == RegistrySetting.AsfBgmStatusMax)) return VolumeType.VoiceMiddle;
			//ボイスを強める
			if ((voice == RegistrySetting.AsfVoiceStatusMax) && (bgm == RegistrySetting.AsfBgmStatusMiddle)) return VolumeType.BgmMiddle;
			//バックグラウンドを消す
			if ((voice == RegistrySetting.AsfVoiceStatusMax) && (bgm == RegistrySetting.AsfBgmStatusNone)) return VolumeType.BgmNone;

			// A pair matching none of the four checks lands here. This includes the Max/Max pair
			// written for Normal when the constants differ, so Normal can read back as BgmMiddle.
			return VolumeType.BgmMiddle;
		}

		#endregion
		#endregion

		#region エラー処理
		/// <summary>
		/// レジストリ値の操作に失敗した場合、警告を出し、
		/// アプリケーションを終了する
		/// </summary>
		internal static void ErrorSetAsfCvRegistryValue()
		{
			string msg = RenraTra.Properties.Resources.Fail_Set_Reg;
			msg += Environment.NewLine + "(Error:0x5163010)";
			ErrorProc.ErrorMessageShow(msg);
			// Shutdown returns to the caller, so code after a failed write still runs, such as the
			// second level write in SetVoiceBgmStatus.
			System.Windows.Application.Current.Shutdown();
		}
		#endregion
	}
}
