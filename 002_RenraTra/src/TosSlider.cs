/*
 * A Slider that, once a thumb drag ends, raises a bubbling ThumbDragCompleted routed event
 * carrying the slider's value at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RenraTra
{
    /// <summary>
    /// ドラック終了時にスライダ値を渡すため拡張
    /// </summary>
    public class TosSlider : Slider
    {
        /// <summary>
        /// Bubble routing lets ancestors, such as the switch controls in SaeSettingUI, catch the
        /// event with AddHandler.
        /// </summary>
        public static readonly RoutedEvent ThumbDragCompletedEvent = EventManager.RegisterRoutedEvent("ThumbDragCompleted", RoutingStrategy.Bubble,
            typeof(ThumbDragCompletedEventHandler), typeof(TosSlider));

        public event ThumbDragCompletedEventHandler ThumbDragCompleted
        {
            add { AddHandler(ThumbDragCompletedEvent, value); }
            remove { RemoveHandler(ThumbDragCompletedEvent, value); }
        }

        public delegate void ThumbDragCompletedEventHandler(object sender, ThumbDragCompletedEventArgs e);

        public class ThumbDragCompletedEventArgs : RoutedEventArgs
        {
            /// <summary>
            /// Set once by the constructor to the slider's value at the end of the drag.
            /// </summary>
            public double Value;

            public ThumbDragCompletedEventArgs(double value, RoutedEvent routedEvent) : base(routedEvent)
            {
                Value = value;
            }
        }

        static TosSlider()
        {
            // Makes the control use a style keyed to TosSlider instead of the default Slider
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TosSlider), new FrameworkPropertyMetadata(typeof(TosSlider)));
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);

            // The value is read after the base handling has run, so the event carries the value as
            // it stands after that step.
            var value = (double)GetValue(ValueProperty);
            RaiseEvent(new ThumbDragCompletedEventArgs(value, ThumbDragCompletedEvent));

        }
    }
}
