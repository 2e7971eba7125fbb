using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RenraTra
{
    /// <summary>
    /// SaeMaxSettingUI.xaml の相互作用ロジック
    /// </summary>
    public partial class SaeMaxSettingUI : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaeMaxSettingUI()
        {
            InitializeComponent();

            // AddHandler on the template host catches ValueChanged bubbling up from the inner
            // slider; both a click and a completed drag lead to the same toggle.
            SaeMaxRbtn.AddHandler(Slider.ValueChangedEvent, new RoutedPropertyChangedEventHandler<double>(saemaxSwitch_ValueChanged));
            SaeMaxRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent, new TosSlider.ThumbDragCompletedEventHandler(saemaxSwitch_ThumbDragCompleted));
            this.AddHandler(Slider.LoadedEvent, new RoutedEventHandler(SaeMaxSettingUI_Loaded));
        }

        // Sliderが生成された場合にエラーハンドリング
        private void SaeMaxSettingUI_Loaded(object sender, RoutedEventArgs e)
        {
            // When the value is missing, the defaults are written before the UI is initialized, so
            // the second read below sees them. When they can't be written, the application is
            // shutting down and the UI is left as it is.
            if (SaeMaxSettingStatus.GetSaeMaxEnabledValue() == SaeMaxSettingStatus.EnalbleDisableStatus.Error)
            {
                if (!ErrorGetSaeRegistryValue())
                {
                    return;
                }
            }
            InitializeSaeMaxUI();
        }

        private void InitializeSaeMaxUI()
        {
            Slider saemaxValueSlider = SaeMaxRbtn.Template.FindName("SaeSlider", SaeMaxRbtn) as Slider;
            // Anything other than Disabled shows the switch as on (1.0).
            double sliderValue = ((int)SaeMaxSettingStatus.GetSaeMaxEnabledValue() == RegistrySetting.StatusDisabled) ? 0.0f : 1.0f;
            // Setting the value raises ValueChanged with no thumb captured, which calls
            // ChangeSaeMaxEnabledValue; the equal-value check in the setter keeps this from
            // writing.
            saemaxValueSlider.SetValue(Slider.ValueProperty, sliderValue);
        }

        private void saemaxSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
        {
            ChangeSaeMaxEnabledValue(e.Value);
        }

        private void saemaxSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // While a thumb holds mouse capture the user is dragging, so intermediate values are
            // ignored and the drag-completed event commits the final value instead.
            Thumb thumb = Mouse.Captured as Thumb;
            if (thumb == null)
            {

                // ドラッグ操作せずにスライダーを移動した場合にアプリケーションを操作すると
                // 途中経過で不定の値をなるため、slider移動が完了したときに処理を行う
                ChangeSaeMaxEnabledValue(e.NewValue);
            }
            // Marked handled so the change does not bubble on to outer handlers.
            e.Handled = true;
        }

        /// <summary>
        /// SaeMaxUIスライダ移動時に有効無効を切り替える
        /// </summary>
        /// <param name="newValue">スライダの値</param>
        private void ChangeSaeMaxEnabledValue(double newValue)
        {
            // Only exactly 1.0 means on; any intermediate slider position is treated as off.
            if (newValue == 1.0)
            {
                SaeMaxSettingStatus.SaeMaxSetStatusEnabled(true);
            }
            else
            {
                SaeMaxSettingStatus.SaeMaxSetStatusEnabled(false);
            }
        }


        /// <summary>
        /// レジストリSAEMAXキー無効時のエラーハンドリング
        /// </summary>
        /// <returns>false when the defaults could not be written</returns>
        private bool ErrorGetSaeRegistryValue()
        {

            // Overwrites the maximizer key with its defaults; a failed write ends the application.
            if (!RegistrySetting.SetSaeMaxRegDefaultValue())
            {
                //レジストリ書り込みに失敗
                SaeMaxSettingStatus.ErrorSetSaeRegistryValue();
                return false;
            }
            return true;
        }
    }
}
