/*
 * Metronome driven by a periodic timer that plays "tik" on each beat and "tik2" on the first beat
 * of every bar. The slider or tap tempo sets the BPM, and any change restarts a running timer with
 * the new period. The stick animation restarts after each pass while the timer runs.
 * AnimationRunning blocks a new start until the last pass after stopping has ended, which
 * StickDone reports.
 */
namespace Main.Controls.Tools.Metronome
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for Metronome.xaml
    /// </summary>
    public partial class Metronome : UserControl
    {
        /// <summary>
        /// Period is one beat in milliseconds: 60000 divided by the BPM slider value.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Time of day of the previous tap. It is zero before the first tap.
        /// </summary>
        private TimeSpan tapPrev;
        /// <summary>
        /// Set when stopping while the stick is still moving, and cleared by StickDone once that
        /// pass ends. While it is set, start clicks are ignored.
        /// </summary>
        private bool AnimationRunning;
        private bool SpeedSliderShowing;
        /// <summary>
        /// Beats per bar, taken from the chosen menu item's Uid.
        /// </summary>
        private int beat = 4;
        /// <summary>
        /// Starts equal to beat so the very first tick is the accented one.
        /// </summary>
        private int count = 4;

        public Metronome()
        {
            this.InitializeComponent();
            this.MouseUp += new MouseButtonEventHandler(this.Metronome_MouseUp);

            this.timer = new Timer();
            this.timer.Period = this.BeatPeriod();
            this.timer.Mode = TimerMode.Periodic;
            this.timer.Resolution = 0;
            this.timer.Tick += new EventHandler(this.Tick);
        }

        /// <summary>
        /// One beat in milliseconds at the slider's BPM.
        /// </summary>
        private int BeatPeriod()
        {
            // For example, a slider value of 120 gives 500 ms. Casting to int first drops any
            // fraction, so 120.7 also gives 500.
            return 60000 / (int)this.slider1.Value;
        }

        private void Metronome_MouseUp(object sender, EventArgs e)
        {
            if (this.SpeedSliderShowing == true)
            {
                (this.Resources["FadeOutSpeed"] as Storyboard).Begin();
                this.SpeedSliderShowing = false;
            }
        }

        private void Tick(object sender, EventArgs e)
        {
            // With beat 4, the ticks go tik2, tik, tik, tik, tik2, because count resets to 0 and
            // is then incremented to 1 on the accent.
            if (this.count == this.beat)
            {
                Common.Audio.GUI.Play("tik2");
                this.count = 0;
            }
            else
            {
                Common.Audio.GUI.Play("tik");
            }

            this.count++;
        }

        private void CloseClick(object sender, MouseButtonEventArgs e)
        {
            if (this.timer != null)
            {
                this.timer.Stop();
            }
        }

        private void StartStopClick(object sender, MouseEventArgs e)
        {
            if (this.timer != null)
            {
                if (this.timer.IsRunning)
                {
                    (this.Resources["PowerOff"] as Storyboard).Begin(this);
                    // Resetting count means the next start begins on the accent.
                    this.count = this.beat;
                    this.timer.Stop();
                    this.AnimationRunning = true;
                }
                else
                {
                    if (!this.AnimationRunning)
                    {
                        (this.Resources["PowerOn"] as Storyboard).Begin(this);
                        this.timer.Start();
                        // The stick's swing time is matched to one beat.
                        this.stick1.SetTime(this.timer.Period);
                        this.stick1.Begin();
                    }
                }
            }

            e.Handled = true;
        }

        public void TapTempoClick(object sender, MouseButtonEventArgs e)
        {
            TimeSpan timeStamp = DateTime.Now.TimeOfDay;

            // For example, taps 0.5 s apart give 120 BPM. The first tap measures from midnight, so
            // its result is clamped to the slider minimum.
            double secDiff = timeStamp.TotalSeconds - this.tapPrev.TotalSeconds;
            int bpmCalc = (int)(60.0 / secDiff);

            if (bpmCalc > this.slider1.Maximum)
            {
                bpmCalc = (int)this.slider1.Maximum;
            }
            else if (bpmCalc < this.slider1.Minimum)
            {
                bpmCalc = (int)this.slider1.Minimum;
            }

            this.slider1.Value = bpmCalc;

            this.tapPrev = timeStamp;

            // The timer is stopped and restarted so the new period takes effect at once.
            if (this.timer.IsRunning)
            {
                this.timer.Stop();
                this.timer.Period = this.BeatPeriod();
                this.stick1.SetTime(this.timer.Period);
                this.timer.Start();
            }
            else
            {
                this.timer.Period = this.BeatPeriod();
            }

            e.Handled = true;
        }

        private void SliderMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.timer.IsRunning)
            {
                this.timer.Stop();
                this.timer.Period = this.BeatPeriod();
                this.timer.Start();
                this.stick1.SetTime(this.timer.Period);
            }
            else
            {
                this.timer.Period = this.BeatPeriod();
            }

            (this.Resources["FadeOutSpeed"] as Storyboard).Begin(this);
            this.SpeedSliderShowing = false;

            e.Handled = true;
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // whiteLabel1 can still be null when the slider raises ValueChanged while the control
            // is being built.
            if (this.whiteLabel1 != null)
            {
                this.whiteLabel1.TextContent = Math.Round(this.slider1.Value, 0).ToString() + " BPM";
            }
        }

        private void StickDone(object sender)
        {
            // While the timer runs, each finished pass starts the next one. Otherwise the
            // animation is over, and a new start is allowed.
            if (this.timer != null)
            {
                if (this.timer.IsRunning)
                {
                    this.stick1.Begin();
                }
                else
                {
                    this.AnimationRunning = false;
                }
            }
            else
            {
                this.AnimationRunning = false;
            }
        }

        private void ThisUnloaded(object sender, RoutedEventArgs e)
        {
            (this.Resources["PowerOff"] as Storyboard).Begin(this);
            // Stops the ticking when the control leaves the visual tree.
            this.timer.Stop();
        }

        private void whiteLabel3_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.whiteLabel3.ContextMenu.IsOpen = true;
        }

        private void ContextMenu_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MenuItem item = e.Source as MenuItem;

            if (item != null)
            {
                this.beat = Convert.ToInt16(item.Uid);
                // Resetting count makes the next tick the accent of the new bar length.
                this.count = this.beat;
                this.whiteLabel3.TextContent = item.Header.ToString();
            }
        }

        private void whiteLabel1_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each click on the BPM label toggles the speed slider in or out.
            if (this.SpeedSliderShowing)
            {
                this.SpeedSliderShowing = false;
                (this.Resources["FadeOutSpeed"] as Storyboard).Begin(this);
            }
            else
            {
                this.SpeedSliderShowing = true;
                (this.Resources["FadeInSpeed"] as Storyboard).Begin(this);
            }

            e.Handled = true;
        }
    }
}
