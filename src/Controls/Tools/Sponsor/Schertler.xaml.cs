/*
 * Shows a control that closes through Fader.Close, either when Storyboard1 completes or when
 * image1 is clicked. The click path first unsubscribes from the storyboard's Completed event, so a
 * later completion does not run Close a second time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Main.Controls.Tools.Sponsor
{
    public partial class Schertler : UserControl
    {
        #region constructor
        public Schertler()
        {
            InitializeComponent();
        }
        #endregion region

        #region events
        void Storyboard_Completed(object sender, System.EventArgs e)
        {
            Close();
        }

        void image1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Storyboard sb = this.Resources["Storyboard1"] as Storyboard;
            sb.Completed -= Storyboard_Completed;
            Close();
        }
        #endregion

        #region methods
        private void Close()
        {
            Fader.Close();
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
