using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RenraTra
{
    /// <summary>
    /// EaeSettingUI.xaml 的交互逻辑
    /// </summary>
    public partial class EaeSettingUI : UserControl
    {
        public EaeSettingUI()
        {
            InitializeComponent();
            // The slider lives inside the CheckBox template, so its routed events are caught on
            // the CheckBox as they bubble up.
            EaeRbtn.AddHandler(Slider.ValueChangedEvent, new RoutedPropertyChangedEventHandler<double>(eaeSwitch_ValueChanged));
            EaeRbtn.AddHandler(TosSlider.ThumbDragCompletedEvent, new TosSlider.ThumbDragCompletedEventHandler(eaeSwitch_ThumbDragCompleted));
            this.AddHandler(UserControl.LoadedEvent, new RoutedEventHandler(EaeSettingUI_Loaded));
        }

        private void EaeSettingUI_Loaded(object sender, RoutedEventArgs e)
        {
            if (EaeSettingStatus.GetEaeEnabledValue() != EaeSettingStatus.EnalbleDisableStatus.Error)
            {
                InitializeEaeUI();
            }
            else  //EAE读取错误
            {
                // The default is written first so InitializeEaeUI reads the restored value. When it
                // can't be written, the application is shutting down and the UI is left as it is.
                if (ErrorGetEaeRegistryValue())
                {
                    InitializeEaeUI();
                }
            }
        }

        private void InitializeEaeUI()
        {
            var slider = EaeRbtn.Template.FindName("EaeSlider", EaeRbtn) as Slider;
            // Anything but Disabled shows the switch as on (1).
            double eaeValue = EaeSettingStatus.GetEaeEnabledValue() == EaeSettingStatus.EnalbleDisableStatus.Disabled ? 0.0f : 1.0f;
            // This raises ValueChanged with no thumb captured. The same value is then written
            // back, which SetStatusEnabled skips when it already matches.
            slider.SetValue(Slider.ValueProperty, eaeValue);
        }
        private void eaeSwitch_ThumbDragCompleted(object sender, TosSlider.ThumbDragCompletedEventArgs e)
        {
            ChangeEnabledValue(e.Value);
        }

        /// <summary>
        /// 设置Radio的状态
        /// </summary>
        private void eaeSwitch_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // During a drag the thumb holds mouse capture and intermediate values are ignored. The
            // final value is applied once in ThumbDragCompleted.
            Thumb thumb = Mouse.Captured as Thumb;
            if(thumb == null)
                ChangeEnabledValue(e.NewValue);
            // Stops the event bubbling past this control.
            e.Handled = true;
        }

        private void ChangeEnabledValue(double newValue)
        {
            // Tick snapping over 0..1 keeps values at 0 or 1. Any value other than exactly 1
            // disables.
            if (newValue == 1)
            {
                EaeSettingStatus.SetStatusEnabled(true);    //打开EAE
            }
            else
            {
                EaeSettingStatus.SetStatusEnabled(false);   //关闭EAE
            }
        }

        /// <summary>
        /// EAE读取的值不对时,将EAE设置为默认值
        /// </summary>
        /// <returns>false when the default could not be written</returns>
        private bool ErrorGetEaeRegistryValue()
        {
            if (RegistrySetting.SetEaeRegDefaultValue() == false)
            {
                EaeSettingStatus.ErrorSetEaeRegistryValue();
                return false;
            }
            return true;
        }
    }
}
