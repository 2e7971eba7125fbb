/*
 * Ties an on/off slider (AsfCvRbtn), a volume preset slider and a ClearVoice checkbox to the
 * registry state held through AsfCvSettingStatus. On load, all four values are read; if any reads
 * as Error, defaults are written before the controls are built. Static fields keep a saved preset
 * shared by every instance. Turning the effect off outside ClearVoice mode saves the current
 * preset and writes Normal, turning it on restores it, and AsfCvDisableClose restores it and
 * clears the ASF flag. Each slider acts on ValueChanged only when no Thumb holds the mouse; drags
 * are handled when the drag completes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RenraTra
{
	/// <summary>
	/// AsfCvSettingUI.xaml の相互作用ロジック
	/// </summary>
	public partial class AsfCvSettingUI : UserControl
	{
		/// <summary>
		/// Static, so the first-time write of the volume preset happens once per process, not once
		/// per control instance.
		/// </summary>
		private static bool isVolumeSliderInitialized = false; //ボリュームスライダーの初期化が終わったか

		/// <summary>
		/// The sentinel -1 means no saved preset. Presets saved from GetAsfCvVolumeStatus are 0 to
		/// 4, or -1 when the read fails, which is the same as nothing saved.
		/// </summary>
		private static double volumeSliderDefault = -1; //ボリュームスライダーのデフォルト位置
		private static double volumeSliderPosition = volumeSliderDefault;


		public AsfCvSettingUI()
		{
			InitializeComponent();
			//初期値のチェック
			this.AddHandler(
				UserControl.LoadedEvent,
				new RoutedEventHandler(AsfCvSettingUI_Loaded)
			);

			// Both handlers sit on the toggle control and catch events raised by the slider inside
			// its template.
			AsfCvRbtn.AddHandler(Slider.ValueChangedEvent,
								new RoutedPropertyChangedEventHandler<double>(asfcvSwitch_ValueChanged));
			AsfCvRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent,
							new TosSlider.ThumbDragCompletedEventHandler(asfcvSwitch_ThumbDragCompleted));

			//SliderとTickRightの両方から呼ばれないようにする
			AsfCvVolumeSlider.AddHandler(Slider.ValueChangedEvent,
								new RoutedPropertyChangedEventHandler<double>(asfcvVolumeSlider_ValueChanged));
			AsfCvVolumeSlider.AddHandler(TosSlider.ThumbDragCompletedEvent,
							new TosSlider.ThumbDragCompletedEventHandler(asfcvVolumeSlider_ThumbDragCompleted));
		}

		private void AsfCvSettingUI_Loaded(object sender, RoutedEventArgs e)
		{
			// All four reads must succeed; one Error value sends the control down the
			// default-writing path.
			if ((AsfCvSettingStatus.GetAsfEnabledValue() != AsfCvSettingStatus.EnalbleDisableStatus.Error)
				&& (AsfCvSettingStatus.GetAsfCvVolumeStatus() != AsfCvSettingStatus.VolumeType.Error)
				&& (AsfCvSettingStatus.GetCvEnabledValue() != AsfCvSettingStatus.EnalbleDisableStatus.Error)
				&& (AsfCvSettingStatus.GetCvCheckBoxEnabledValue() != AsfCvSettingStatus.EnalbleDisableStatus.Error))
			{
				//正常に入力できた場合はInitializeしてout
				InitializeAsfCvUI();
				return;
			}

			//レジストリ値の操作に失敗した場合、エラーメッセージを表示して、レジストリをとりあえず初期化する(考えられるエラー)
			// When the defaults can't be written, the application is shutting down and the UI is
			// left as it is.
			if (ErrorGetAsfCvRegistryValue())
				InitializeAsfCvUI(); //レジストリの初期化後、UIを初期化する
		}

		/// <summary>
		/// ASF/CVのレジストリ値からUIの初期化を行う
		/// </summary>
		private void InitializeAsfCvUI()
		{
			//スライダーを左がわから、OFF、ON
			Slider asfcv = AsfCvRbtn.Template.FindName("AsfCvSlider", AsfCvRbtn) as Slider;

			//現在使用しているレジストリ以外が、設定されている場合(他の動作確認から変更されたタイミング)
			double asfcvValue, volumeValue;
			// A saved preset means the effect was last turned off through
			// ChangeFromEnableToDisable, so the toggle shows off and the slider shows the saved
			// preset rather than the registry's Normal pair.
			if (volumeSliderPosition != volumeSliderDefault)
			{
				asfcvValue = 0; //OFFにする
				volumeValue = volumeSliderPosition; //volumeValueは、volumeSliderPositionから取ってくる
			}
			//起動時の初期化なので、AudioSourceFilteringとClearVoiceは統合して考える
			else
			{
				// The toggle shows on when either ASF or ClearVoice is enabled.
				asfcvValue = ((AsfCvSettingStatus.EnalbleDisableStatus.Enabled == AsfCvSettingStatus.GetAsfEnabledValue())
							|| (AsfCvSettingStatus.EnalbleDisableStatus.Enabled == AsfCvSettingStatus.GetCvEnabledValue()))
							? 1 : 0;
				// The enum value becomes the slider position directly. For example, VoiceMiddle
				// gives 2.0.
				volumeValue = (int)AsfCvSettingStatus.GetAsfCvVolumeStatus();
				if (AsfCvSettingStatus.EnalbleDisableStatus.Enabled != AsfCvSettingStatus.GetCvCheckBoxEnabledValue())
				{
					ClearVoiceCheckBox.IsChecked = false;
				}
				else
				{
					ClearVoiceCheckBox.IsChecked = true;
				}
			}

			// Setting a different value can raise the ValueChanged handlers registered in the
			// constructor, which write back to the registry because no Thumb is captured.
			asfcv.SetValue(Slider.ValueProperty, asfcvValue);
			AsfCvVolumeSlider.SetValue(Slider.ValueProperty, volumeValue);

			//初期化時のみ
			if (!isVolumeSliderInitialized)
			{
				// The first load writes the preset back. A pair that read back as the BgmMiddle
				// fallback is therefore rewritten as the BgmMiddle pair.
				AsfCvSettingStatus.SetAsfCvVolumeStatus((int)volumeValue);
				isVolumeSliderInitialized = true;
			}

			// With the effect off, both volume and checkbox are disabled. With it on, volume is
			// usable only when ClearVoice mode is not checked.
			if (asfcvValue == 0)
			{
				SetVolumeUIEnabled(false);
				SetClearVoiceCheckBoxUIEnabled(false);
			}
			else
			{
				if (AsfCvSettingStatus.EnalbleDisableStatus.Enabled != AsfCvSettingStatus.GetCvCheckBoxEnabledValue())
				{
					SetVolumeUIEnabled(true);
					SetClearVoiceCheckBoxUIEnabled(true);
				}
				else
				{
					//ClearVoiceモードのときは、ボリューム調整を操作不能にする
					SetVolumeUIEnabled(false);
					SetClearVoiceCheckBoxUIEnabled(true);
				}
			}
		}

		#region ボリュームスライダーで行われるイベント処理(TickRight、Slider)
		//スライダーを未操作の場合はスライダーから、ツマミのみを移動させた場合はTick−Rightから呼ばれる
		//ツマミのみの操作では値が設定されない場合がある
		//上記を防ぐためSliderを選択してから、Thumbを移動させた場合のみ有効にする
		private void asfcvVolumeSlider_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
		{
			ChangeVolumeValue(e.Value);
		}

		//Sliderから呼ばれてるのだが、上記のThumbDragCompletedが動作しなかった場合に使用する。
		//コードを実行すると、マウスクリックで動作したかどうかは、不明だが、
		//レジストリの値を、書き込むと、二回目ThumbDragCompletedが呼ばれて、再度値を書き込むことになるはず
		//直後で、同じ値を書き込んでも問題ないので、変更
		private void asfcvVolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// A Thumb holding the mouse means a drag is in progress, so the write is left to
			// ThumbDragCompleted.
			Thumb thumb = Mouse.Captured as Thumb;
			if (thumb == null)
			{
				ChangeVolumeValue(e.NewValue);
			}
			// Marking the event handled stops it bubbling further once it has been seen here.
			e.Handled = true;
		}

		/// <summary>
		/// 各々のボリューム
		/// ボイス、バックグラウンドミュージック(以下BGM)の値を設定する
		/// </summary>
		/// <param name="newVolumeType"></param>
		private void ChangeVolumeValue(double newVolumeType)
		{
			// The slider value is truncated to int. For example, 3.0 selects VoiceNone, and
			// anything outside 0 to 4 falls to the Normal pair.
			AsfCvSettingStatus.SetAsfCvVolumeStatus((int)newVolumeType);
		}
		#endregion

		#region asfcvのToggleSwitchで行われるイベント処理
		//スライダーを未操作の場合はスライダーから、ツマミのみを移動させた場合はTick−Rightから呼ばれる
		//ツマミのみの操作では値が設定されない場合がある
		//上記を防ぐためSliderを選択してから、Thumbを移動させた場合のみ有効にする
		private void asfcvSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
		{
			ChangeEnableValue(e.Value);
		}

		//Sliderから呼ばれてるのだが、上記のThumbDragCompletedが動作しなかった場合に使用する。
		//コードを実行すると、マウスクリックで動作したかどうかは、不明だが、
		//レジストリの値を、書き込むと、二回目ThumbDragCompletedが呼ばれて、再度値を書き込むことになるはず
		//直後で、同じ値を書き込んでも問題ないので、変更
		private void asfcvSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			Thumb thumb = Mouse.Captured as Thumb;
			if (thumb == null)
			{
				ChangeEnableValue(e.NewValue);
			}
			e.Handled = true;
		}

		/// <summary>
		/// 各々の有効状態を決定する
		/// 処理が長くなったため、自分のなかで、ASFのみ、CVのみ、いらない時の場合で、
		/// 処理を分割した
		/// </summary>
		/// <param name="newValue"></param>
		private void ChangeEnableValue(double newValue)
		{
			//Enabled
			if (newValue == 1)
			{
				//ClearVoice有効
				if (AsfCvSettingStatus.EnalbleDisableStatus.Enabled == AsfCvSettingStatus.GetCvCheckBoxEnabledValue())
				{
					// In ClearVoice mode only the ClearVoice flag changes, and the ASF flag and
					// volume are left alone.
					AsfCvSettingStatus.SetCvStatusEnabled(true);
					SetVolumeUIEnabled(false);
					SetClearVoiceCheckBoxUIEnabled(true);
				}
				//ClearVoice無効
				else
				{
					AsfCvSettingStatus.SetAsfStatusEnabled(true); //ASFの有効化
					SetVolumeUIEnabled(true);
					SetClearVoiceCheckBoxUIEnabled(true);

					//保存しておいた音量がある場合、ASFの音量に復帰
					if (volumeSliderPosition != volumeSliderDefault)
					{
						// Writes the saved preset back and clears the saved value.
						ChangeFromDisableToEnable();
					}
				}
			}
			//Disabled
			else
			{
				//ClearVoice有効
				if (AsfCvSettingStatus.EnalbleDisableStatus.Enabled == AsfCvSettingStatus.GetCvCheckBoxEnabledValue())
				{
					AsfCvSettingStatus.SetCvStatusEnabled(false);
					SetVolumeUIEnabled(false);
					SetClearVoiceCheckBoxUIEnabled(false);
				}
				//ClearVoice無効
				else
				{
					// The ASF flag itself is not cleared here; only the volume pair is set to
					// Normal.
					ChangeFromEnableToDisable(); //無効は共通処理
					SetVolumeUIEnabled(false);
					SetClearVoiceCheckBoxUIEnabled(false);
				}
			}
		}

		//ボリューム調整に使用するUI・ラベルの有効・無効設定
		private void SetVolumeUIEnabled(bool isEnabled)
		{
			AsfCvVolumeSlider.IsEnabled = isEnabled;
			VoiceEnhanceLabel.IsEnabled = isEnabled;
			BackGroundEnhanceLabel.IsEnabled = isEnabled;

			if (!isEnabled)
			{
				// Opacity 0.3 dims the icons alongside the disabled slider.
				Slider_Voice_Icon.Opacity = 0.3;
				Slider_BGM_Icon.Opacity = 0.3;
			}
			else
			{
				Slider_Voice_Icon.Opacity = 1;
				Slider_BGM_Icon.Opacity = 1;
			}
		}

		//クリアボイスチェックボックスの有効・無効設定
		private void SetClearVoiceCheckBoxUIEnabled(bool isEnabled)
		{
			ClearVoiceCheckBox.IsEnabled = isEnabled;

			if (!isEnabled)
			{
				ClearVoiceCheckBox.Opacity = 0.3;
			}
			else
			{
				ClearVoiceCheckBox.Opacity = 1;
			}
		}

		/// <summary>
		/// 音声効果がOFFになったとき、現在の音量を保存して標準の音量にする
		/// </summary>
		private void ChangeFromEnableToDisable()
		{
			//値を守る
			if (volumeSliderPosition == volumeSliderDefault)
			{
				// Saving only when nothing is saved keeps the first preset across repeated off
				// toggles.
				volumeSliderPosition = (int)AsfCvSettingStatus.GetAsfCvVolumeStatus();
			}

			//無効状態にする
			AsfCvSettingStatus.SetAsfCvVolumeStatus((int)AsfCvSettingStatus.VolumeType.Normal);
		}

		/// <summary>
		/// 音声効果がONになったとき、保存しておいた音量に戻す
		/// </summary>
		private void ChangeFromDisableToEnable()
		{
			//保存しておいた値に戻す
			AsfCvSettingStatus.SetAsfCvVolumeStatus((int)volumeSliderPosition);
			// Resetting to the sentinel lets the next off toggle save again.
			volumeSliderPosition = volumeSliderDefault;
		}
		#endregion

		
		


		/// <summary>
		/// AsfSetting.xaml.csでASF/CVどちらの音声効果でもない場合に
		/// 閉じるメソッドが実行された場合の手続き
		/// </summary>
		public static void AsfCvDisableClose()
		{
			//ここで音量調整をしてあげないと、いつまでたってもDisableにならない
			if (volumeSliderPosition != volumeSliderDefault)
			{
				//復元
				AsfCvSettingStatus.SetAsfCvVolumeStatus((int)volumeSliderPosition);

				//無効化
				AsfCvSettingStatus.SetAsfStatusEnabled(false);
			}
		}

		#region エラー処理
		//エラー処理
		/// <summary>
		/// レジストリ値のデフォルト値設定
		/// </summary>
		/// <returns>false when the defaults could not be written</returns>
		private bool ErrorGetAsfCvRegistryValue()
		{
			// The || short-circuits, so ClearVoice defaults are written only after the ASF
			// defaults succeed.
			if (!RegistrySetting.SetAsfRegDefaultValue() || !RegistrySetting.SetCvRegDefaultValue())
			{
				AsfCvSettingStatus.ErrorSetAsfCvRegistryValue();
				return false;
			}
			return true;
		}
		#endregion

		#region ClearVoiceCheckBoxのイベント処理
		/// <summary>
		/// ASF is turned off before ClearVoice is turned on, with a 10 ms pause between the two
		/// writes, and the checkbox state is recorded last.
		/// </summary>
		private void ClearVoiceCheckBox_Checked(object sender, RoutedEventArgs e)
		{
			//対象外では、ASFとして使用する、設定を無効化
			AsfCvSettingStatus.SetAsfStatusEnabled(false);
			//クリアボイスを使うので設定を無効化
			SetVolumeUIEnabled(false);
			//処理時間を止める
			System.Threading.Thread.Sleep(10);
			//有効にする
			AsfCvSettingStatus.SetCvStatusEnabled(true);
			//チェックボックスをチェック
			AsfCvSettingStatus.SetCvCheckBoxStatusEnabled(true);
		}

		/// <summary>
		/// Mirror of the checked handler: ClearVoice off, a pause, ASF on, and then the checkbox
		/// state cleared.
		/// </summary>
		private void ClearVoiceCheckBox_UnChecked(object sender, RoutedEventArgs e)
		{
			//対象外では、CVとして使用する、設定を無効化
			AsfCvSettingStatus.SetCvStatusEnabled(false);
			//クリアボイスを使わないため設定を有効化
			SetVolumeUIEnabled(true);
			//処理時間を止める
			System.Threading.Thread.Sleep(10);
			//有効にする
			AsfCvSettingStatus.SetAsfStatusEnabled(true);
			//チェックボックスのチェックを外す
			AsfCvSettingStatus.SetCvCheckBoxStatusEnabled(false);
		}
		#endregion
	}
}
