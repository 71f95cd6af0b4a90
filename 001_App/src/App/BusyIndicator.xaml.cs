/*
 * A WPF busy indicator that shows a status text and turns a ring of dots while it is visible. A
 * visibility change with a true value starts a DispatcherTimer and overrides the mouse cursor, and
 * a false value stops the timer and clears the override. Each tick turns the ring by 36 degrees.
 * When the canvas loads, nine dots are placed on a circle, and unloading stops the timer.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace App
{
    /// <summary>
    /// Interaction logic for BusyIndicator.xaml
    /// </summary>
    public sealed partial class BusyIndicator : BusyIndicatorBase {
        #region Fields

        private readonly DispatcherTimer timer;

        #endregion

        internal BusyIndicator() {
            this.InitializeComponent();

            // ContextIdle priority lets ticks run only after higher-priority dispatcher work such
            // as input and layout. At 75 ms per tick and 36 degrees per tick, one full turn takes
            // 10 ticks, or 750 ms.
            timer = new DispatcherTimer(DispatcherPriority.ContextIdle, this.Dispatcher) {
                Interval = new TimeSpan(0, 0, 0, 0, 75)
            };
        }

        #region Properties

        #region Label
        /// <summary>
        /// Replaces the label content; the text shows at once, whether or not the ring is turning.
        /// </summary>
        internal void SetStatus(string status) {
            this.StatusLabel.Content = status;
        }
        #endregion

        public override void OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
        }
        public override void OnSizeChanged(double width, double height) {
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Start and monitor the idle interval.
        /// </summary>
        private void StartSpinning() {
            // The cursor override is process-wide, so StopSpinning must clear it or the
            // AppStarting cursor stays after the indicator is gone.
            Mouse.OverrideCursor = Cursors.AppStarting;
            // Each call adds one more handler, so start and stop have to alternate; two starts in
            // a row would turn the ring 72 degrees per tick.
            timer.Tick += new EventHandler(OnTimerTick);
            timer.Start();
        }

        /// <summary>
        /// Stop the timer and remove the handler that tracks the idle interval.
        /// </summary>
        private void StopSpinning() {
            timer.Stop();
            Mouse.OverrideCursor = null;
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in StartSpinning.
            timer.Tick -= new EventHandler(OnTimerTick);
        }

        /// <summary>
        /// Execute transformation along the timeline interval.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerTick(object sender, EventArgs e) {
            // The modulo keeps the angle in 0 to 359; for example 324 + 36 = 360 becomes 0.
            SpinTransform.Angle = (SpinTransform.Angle + 36) % 360;
        }

        /// <summary>
        /// Calculate needed properties.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCanvasLoaded(object sender, RoutedEventArgs e) {
            // The value serves as both the circle's centre offset and its radius, so dots fall
            // within a 110 by 110 area. Dot1 at angle pi gets left 55 + 0 = 55 and top 55 - 55 =
            // 0, the top of the circle. Each later dot steps 0.2 pi (36 degrees), so nine dots
            // cover 324 degrees and leave one gap where a tenth would sit.
            double dia = 55;
            Dot1.SetValue(Canvas.LeftProperty, (dia + Math.Sin(Math.PI) * dia));
            Dot1.SetValue(Canvas.TopProperty, (dia + Math.Cos(Math.PI) * dia));

            Dot2.SetValue(Canvas.LeftProperty, (dia + Math.Sin(1.2 * Math.PI) * dia));
            Dot2.SetValue(Canvas.TopProperty, (dia + Math.Cos(1.2 * Math.PI) * dia));

            Dot3.SetValue(Canvas.LeftProperty, (dia + Math.Sin(1.4 * Math.PI) * dia));
            Dot3.SetValue(Canvas.TopProperty, (dia + Math.Cos(1.4 * Math.PI) * dia));

            Dot4.SetValue(Canvas.LeftProperty, (dia + Math.Sin(1.6 * Math.PI) * dia));
            Dot4.SetValue(Canvas.TopProperty, (dia + Math.Cos(1.6 * Math.PI) * dia));

            Dot5.SetValue(Canvas.LeftProperty, (dia + Math.Sin(1.8 * Math.PI) * dia));
            Dot5.SetValue(Canvas.TopProperty, (dia + Math.Cos(1.8 * Math.PI) * dia));

            // At 2 pi the sine is 0 and the cosine is 1, so Dot6 sits at (55, 110), the bottom of
            // the circle.
            Dot6.SetValue(Canvas.LeftProperty, (dia + Math.Sin(2 * Math.PI) * dia));
            Dot6.SetValue(Canvas.TopProperty, (dia + Math.Cos(2 * Math.PI) * dia));

            Dot7.SetValue(Canvas.LeftProperty, (dia + Math.Sin(2.2 * Math.PI) * dia));
            Dot7.SetValue(Canvas.TopProperty, (dia + Math.Cos(2.2 * Math.PI) * dia));

            Dot8.SetValue(Canvas.LeftProperty, (dia + Math.Sin(2.4 * Math.PI) * dia));
            Dot8.SetValue(Canvas.TopProperty, (dia + Math.Cos(2.4 * Math.PI) * dia));

            Dot9.SetValue(Canvas.LeftProperty, (dia + Math.Sin(2.6 * Math.PI) * dia));
            Dot9.SetValue(Canvas.TopProperty, (dia + Math.Cos(2.6 * Math.PI) * dia));
        }

        /// <summary>
        /// Clean up the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCanvasUnloaded(object sender, RoutedEventArgs e) {
            // Stopping here keeps the timer from ticking on a control that has been removed, and
            // it clears the cursor override.
            StopSpinning();
        }

        /// <summary>
        /// Start or stop spinning when the control is shown or hidden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // The value is cast straight to bool, so this handler expects a boolean visibility
            // flag: true starts spinning and false stops it.
            var isActive = (bool)e.NewValue;

            if (isActive) {
                StartSpinning();
            }
            else {
                StopSpinning();
            }
        }
        #endregion
    }
}
