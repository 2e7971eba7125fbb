/*
 * Code-behind for the SAE pane, which has two switch controls, SaeRbtn and AvaRbtn. Each switch
 * holds a slider in its template, where 0.0 means off and 1.0 means on. On Loaded, missing
 * registry values are replaced with the defaults and then both sliders are set from the registry.
 * Later slider changes reach SaeSettingStatus either through ValueChanged when no thumb is being
 * dragged, or through the drag-completed event when a drag ends. Turning SAE off also disables the
 * AVA switch and its labels.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RenraTra
{
    /// <summary>
    /// SaeSettingUI.xaml の相互作用ロジック
    /// </summary>
    public partial class SaeSettingUI : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaeSettingUI()
        {
            InitializeComponent();

            // Handlers are attached to the switch controls themselves, so they receive the routed
            // events that bubble up from the sliders inside their templates.
            SaeRbtn.AddHandler(Slider.ValueChangedEvent, new RoutedPropertyChangedEventHandler<double>(saeSwitch_ValueChanged));
            SaeRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent, new TosSlider.ThumbDragCompletedEventHandler(saeSwitch_ThumbDragCompleted));
            AvaRbtn.AddHandler(Slider.ValueChangedEvent, new RoutedPropertyChangedEventHandler<double>(avaSwitch_ValueChanged));
            AvaRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent, new TosSlider.ThumbDragCompletedEventHandler(avaSwitch_ThumbDragCompleted));
            // The template sliders are looked up with FindName in InitializeSaeUI, which runs from
            // this Loaded handler rather than from the constructor.
            this.AddHandler(Slider.LoadedEvent, new RoutedEventHandler(SaeSettingUI_Loaded));
        }

        // Sliderが生成された場合にエラーハンドリング
        private void SaeSettingUI_Loaded(object sender, RoutedEventArgs e)
        {
            // If either value is missing, both SAE defaults are rewritten, which resets the one
            // that was present as well. When they can't be written, the application is shutting
            // down and the UI is left as it is.
            if ((SaeSettingStatus.GetSaeEnabledValue() == SaeSettingStatus.EnalbleDisableStatus.Error)
                || SaeSettingStatus.GetAvaEnabledValue() == SaeSettingStatus.EnalbleDisableStatus.Error)
            {
                // When writing the defaults fails, the shutdown has already been requested, and
                // the sliders are not initialized.
                if (!ErrorGetSaeRegistryValue())
                {
                    return;
                }
            }
            InitializeSaeUI();
        }

        private void InitializeSaeUI()
        {
            Slider saeValueSlider = SaeRbtn.Template.FindName("SaeSlider", SaeRbtn) as Slider;
            // Only a stored 0 gives 0.0; a 1 or any other number, such as 2, gives 1.0.
            double saeSliderValue = ((int)SaeSettingStatus.GetSaeEnabledValue() == RegistrySetting.StatusDisabled) ? 0.0f : 1.0f;
            saeValueSlider.SetValue(Slider.ValueProperty, saeSliderValue);
            Slider avaValueSlider = AvaRbtn.Template.FindName("AvaSlider", AvaRbtn) as Slider;
            double avaSliderValue = ((int)SaeSettingStatus.GetAvaEnabledValue() == RegistrySetting.StatusDisabled) ? 0.0f : 1.0f;
            avaValueSlider.SetValue(Slider.ValueProperty, avaSliderValue);
            // If the slider already sits at 0.0, setting it raises no ValueChanged, so
            // ChangeSaeEnabledValue never runs to disable AVA; this call covers that case.
            if (saeSliderValue == 0.0)
            {
                setAvaUIEnabled(false);
            }
        }

        private void saeSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
        {
            ChangeSaeEnabledValue(e.Value);
        }

        private void saeSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A Thumb holding mouse capture means a drag is in progress; the final value then
            // arrives once through saeSwitch_ThumbDragCompleted instead.
            Thumb thumb = Mouse.Captured as Thumb;
            if (thumb == null)
            {

                // ドラッグ操作せずにスライダーを移動した場合にアプリケーションを操作すると
                // 途中経過で不定の値をなるため、slider移動が完了したときに処理を行う
                ChangeSaeEnabledValue(e.NewValue);
            }
            // Marked handled so the event does not bubble past this switch.
            e.Handled = true;
        }

        /// <summary>
        /// SaeUIスライダ移動時に有効無効を切り替える
        /// </summary>
        /// <param name="newValue">スライダの値</param>
        private void ChangeSaeEnabledValue(double newValue)
        {
            // The comparison is exact: only 1.0 turns SAE on, and any other value, such as 0.5,
            // turns it off. The registry write happens before the AVA controls are updated.
            if (newValue == 1.0)
            {
                SaeSettingStatus.SaeSetStatusEnabled(true);
                setAvaUIEnabled(true);
            }
            else
            {
                SaeSettingStatus.SaeSetStatusEnabled(false);
                setAvaUIEnabled(false);
            }
        }

        private void avaSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
        {
            ChangeAvaEnabledValue(e.Value);
        }

        private void avaSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same drag check as saeSwitch_ValueChanged, applied to the AVA switch.
            Thumb thumb = Mouse.Captured as Thumb;
            if (thumb == null)
            {

                // ドラッグ操作せずにスライダーを移動した場合にアプリケーションを操作すると
                // 途中経過で不定の値をなるため、slider移動が完了したときに処理を行う
                ChangeAvaEnabledValue(e.NewValue);
            }
            e.Handled = true;
        }

        /// <summary>
        /// AvaUIスライダ移動時に有効無効を切り替える
        /// </summary>
        /// <param name="newValue">スライダの値</param>
        private void ChangeAvaEnabledValue(double newValue)
        {
            // Only exactly 1.0 turns AVA on; any other value turns it off.
            if (newValue == 1.0)
            {
                SaeSettingStatus.AvaSetStatusEnabled(true);
            }
            else
            {
                SaeSettingStatus.AvaSetStatusEnabled(false);
            }
        }


        /// <summary>
        /// Avaチェックボックスの有効無効を設定
        /// </summary>
        /// <param name="isEnabled">有効：true</param>
        private void setAvaUIEnabled(bool isEnabled)
        {
            // This only greys out the controls and leaves the stored AVA value untouched, so
            // enabling SAE again shows the earlier AVA choice.
            AvaRbtn.IsEnabled = isEnabled;
            AvaDisableLabel.IsEnabled = isEnabled;
            AvaEnableLabel.IsEnabled = isEnabled;
        }

        /// <summary>
        /// レジストリSAEキー無効時のエラーハンドリング
        /// </summary>
        /// <returns>false when the defaults could not be written</returns>
        private bool ErrorGetSaeRegistryValue()
        {

            // Rewrites both SAE defaults. On failure the error path starts the shutdown, and the
            // false result stops InitializeSaeUI from running.
            if (!RegistrySetting.SetSaeRegDefaultValue())
            {
                //レジストリ書り込みに失敗
                SaeSettingStatus.ErrorSetSaeRegistryValue();
                return false;
            }
            return true;
        }
    }
}
