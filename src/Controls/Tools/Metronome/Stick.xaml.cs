/*
 * Plays the "spin" storyboard from the line's resources as a single run and raises done each time
 * its first animation finishes. SetTime sets how long that run takes, and it has to be called
 * before Begin for the new length to apply.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Main.Controls.Tools.Metronome
{
    /// <summary>
    /// Interaction logic for Stick.xaml
    /// </summary>
    public partial class Stick : UserControl
    {
        #region Variables & Constructor
        public event Done done;

        DoubleAnimation animation;
        Storyboard st;

        public Stick()
        {
            InitializeComponent();
            st = line.FindResource("spin") as Storyboard;
            animation = st.Children[0] as DoubleAnimation;
            // One iteration, so each Begin raises done only once.
            animation.RepeatBehavior = new RepeatBehavior(1);

            animation.Completed += new EventHandler(animation_completed);
        }
        #endregion

        #region Methods
        public void SetTime(int time)
        {
            // The time is in milliseconds; 500 gives a half-second run.
            animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, time));
        }

        public void Begin()
        {
            st.Begin(this);
        }
        #endregion

        #region events
        private void animation_completed(object sender, EventArgs e)
        {
            done(this);
        }
        #endregion
    }
}
