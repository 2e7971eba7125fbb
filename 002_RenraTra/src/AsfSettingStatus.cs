/*
 * Holds the ASF-only settings: the AudioSourceFilteringEnabled flag and the voice/background
 * volume presets, with no ClearVoice values. Setters read the current value and skip writes that
 * would change nothing. Any failed write shows an error and shuts the application down. Getters
 * turn raw registry values into enums, with Error for values they don't recognise.
 */
using System;

namespace RenraTra
{
	/*AsfSettingUI.xamlで、制御される動作確認操作結果から
	ドライバ(サービス)にする設定を行う
	ここでは、音声効果制御の判定を記述*/
	public class AsfSettingStatus
	{
		#region 有効、無効の操作に関する定義
		/// <summary>
		/// 有効無効状態列挙型
		/// </summary>
		internal enum EnalbleDisableStatus
		{
			Disabled = 0,
			Enabled = 1,
			Error = -1
		}

		/// <summary>
		/// 有効無効状態設定
		/// </summary>
		/// <param name="isEnabled">有効ならtrue、無効ならfalse</param>
		internal static void SetStatusEnabled(bool isEnabled)
		{
			// An Error reading passes both early-return checks, so the requested value is written.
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

			// A failed write leads to ErrorSetAsfRegistryValue, which requests shutdown and then
			// returns here.
			if (!RegistrySetting.SetAsfRegValue("AudioSourceFilteringEnabled", value))
				ErrorSetAsfRegistryValue();
		}

		//AudioSourceFilteringEnabledに入っている値を返す
		internal static EnalbleDisableStatus GetAsfEnabledValue()
		{
			//取ってき値を返す
			if (RegistrySetting.GetAsfRegValue("AudioSourceFilteringEnabled") == RegistrySetting.StatusEnabled)
				return EnalbleDisableStatus.Enabled;
			else if (RegistrySetting.GetAsfRegValue("AudioSourceFilteringEnabled") == RegistrySetting.StatusDisabled)
				return EnalbleDisableStatus.Disabled;

			// Reached for any stored value that is neither status constant; each branch above
			// reads the registry separately.
			return EnalbleDisableStatus.Error;
		}
		#endregion

		#region 音量に関する定義
		/// <summary>
		/// 音声ファイルに定義された列挙子
		/// </summary>
		internal enum VolumeType
		{
			/// <summary>
			/// The numbers match the preset numbering used by AsfCvSettingStatus.VolumeType.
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
		internal static void SetAsfVolumeStatus(int type)
		{
			// For example, BgmNone (0) writes AsfVoiceStatusMax with AsfBgmStatusNone.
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

				// Error and out-of-range numbers write the same pair as Normal.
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
				ErrorSetAsfRegistryValue();
			//各々、0～20のint値
			if (!RegistrySetting.SetAsfRegValue("AudioSourceFilteringBackLevel", bgmvalue))
				ErrorSetAsfRegistryValue();
		}

		//ボイス・バックグラウンドの値で定義される種類を返す
		internal static VolumeType GetAsfVolumeStatus()
		{
			// NotRegValue from either read is treated as a failure and returns Error.
			int voice = RegistrySetting.GetAsfRegValue("AudioSourceFilteringMainLevel");
			// The voice level is checked first, so an unreadable voice level returns before the
			// background level is read.
			if (voice == RegistrySetting.NotRegValue)
				return VolumeType.Error;

			int bgm = RegistrySetting.GetAsfRegValue("AudioSourceFilteringBackLevel");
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

			// Any unmatched pair, including Normal's Max/Max when the constants differ, reads back
			// as BgmMiddle.
			return VolumeType.BgmMiddle;
		}
		#endregion

		#region エラー処理
		/// <summary>
		/// レジストリ値の操作に失敗した場合、警告を出し、
		/// アプリケーションを終了する
		/// </summary>
		internal static void ErrorSetAsfRegistryValue()
		{
			string msg = RenraTra.Properties.Resources.Fail_Set_Reg;
			msg += Environment.NewLine + "(Error:0x5163010)";
			ErrorProc.ErrorMessageShow(msg);
			// Shutdown returns to the caller, so any remaining writes in the calling method still
			// run.
			System.Windows.Application.Current.Shutdown();
		}
		#endregion
	}
}
