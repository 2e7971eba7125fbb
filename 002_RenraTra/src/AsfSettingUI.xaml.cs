using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RenraTra
{
	/// <summary>
	/// AsfSettingUI.xaml の相互作用ロジック
	/// </summary>
	public partial class AsfSettingUI : UserControl
	{
		public AsfSettingUI()
		{
			InitializeComponent();
			//初期値のチェック
			this.AddHandler(
				UserControl.LoadedEvent,
				new RoutedEventHandler(AsfSettingUI_Loaded)
			);

			// The switch sits inside the check box's template, so its events are caught here as
			// routed events bubbling up through AsfRbtn.
			AsfRbtn.AddHandler(Slider.ValueChangedEvent,
								new RoutedPropertyChangedEventHandler<double>(asfSwitch_ValueChanged));
			AsfRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent,
							new TosSlider.ThumbDragCompletedEventHandler(asfSwitch_ThumbDragCompleted));

			AsfVolumeSlider.AddHandler(Slider.ValueChangedEvent,
								new RoutedPropertyChangedEventHandler<double>(asfVolumeSlider_ValueChanged));
			AsfVolumeSlider.AddHandler(TosSlider.ThumbDragCompletedEvent,
							new TosSlider.ThumbDragCompletedEventHandler(asfVolumeSlider_ThumbDragCompleted));
		}

		private void AsfSettingUI_Loaded(object sender, RoutedEventArgs e)
		{
			// A value that doesn't read back is replaced by the defaults before the UI is built.
			// When they can't be written, the application is shutting down and the UI is left as
			// it is.
			if ((AsfSettingStatus.GetAsfEnabledValue() == AsfSettingStatus.EnalbleDisableStatus.Error)
				|| (AsfSettingStatus.GetAsfVolumeStatus() == AsfSettingStatus.VolumeType.Error))
			{
				if (!ErrorGetAsfRegistryValue())
				{
					return;
				}
			}
			InitializeAsfUI();
		}

		/// <summary>
		/// ASFのレジストリ値からUIの初期化を行う
		/// </summary>
		private void InitializeAsfUI()
		{
			//スライダーを左がわから、OFF、ON
			Slider asf = AsfRbtn.Template.FindName("AsfSlider", AsfRbtn) as Slider;
			double asfValue = (AsfSettingStatus.EnalbleDisableStatus.Enabled == AsfSettingStatus.GetAsfEnabledValue()) ? 1 : 0;
			asf.SetValue(Slider.ValueProperty, asfValue);
			// The enum value is the slider position, 0 to 3.
			AsfVolumeSlider.SetValue(Slider.ValueProperty, (double)AsfSettingStatus.GetAsfVolumeStatus());
			AsfVolumeSlider.IsEnabled = (asfValue == 1);
		}

		#region ボリュームスライダーで行われるイベント処理
		private void asfVolumeSlider_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
		{
			AsfSettingStatus.SetAsfVolumeStatus((int)e.Value);
		}

		private void asfVolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// During a drag the write is left to ThumbDragCompleted.
			Thumb thumb = Mouse.Captured as Thumb;
			if (thumb == null)
			{
				AsfSettingStatus.SetAsfVolumeStatus((int)e.NewValue);
			}
			e.Handled = true;
		}
		#endregion

		#region asfのToggleSwitchで行われるイベント処理
		private void asfSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
		{
			ChangeEnableValue(e.Value);
		}

		private void asfSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			Thumb thumb = Mouse.Captured as Thumb;
			if (thumb == null)
			{
				ChangeEnableValue(e.NewValue);
			}
			e.Handled = true;
		}

		/// <summary>
		/// 有効状態を決定し、ボリュームスライダーはONの間だけ操作可能にする
		/// </summary>
		private void ChangeEnableValue(double newValue)
		{
			AsfSettingStatus.SetStatusEnabled(newValue == 1);
			AsfVolumeSlider.IsEnabled = (newValue == 1);
		}
		#endregion

		#region エラー処理
		/// <summary>
		/// レジストリ値のデフォルト値設定
		/// </summary>
		/// <returns>false when the defaults could not be written</returns>
		private bool ErrorGetAsfRegistryValue()
		{
			if (!RegistrySetting.SetAsfRegDefaultValue())
			{
				AsfSettingStatus.ErrorSetAsfRegistryValue();
				return false;
			}
			return true;
		}
		#endregion
	}
}
