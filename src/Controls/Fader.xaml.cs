namespace Main.Controls
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Holds one screen at a time and fades from one to the next.
    /// </summary>
    public partial class Fader : UserControl
    {
        private UserControl next;

        public Fader()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Goes back to the main menu.
        /// </summary>
        public static void Close()
        {
            App.fader.Show(App.menu);
        }

        /// <summary>
        /// The first screen fades straight in; later ones wait until the current one has faded
        /// out.
        /// </summary>
        public void Show(UserControl uc)
        {
            this.next = uc;
            if (this.content.Content == null)
            {
                this.FadeOutCompleted(this, EventArgs.Empty);
            }
            else
            {
                (this.Resources["FadeOut"] as Storyboard).Begin();
            }
        }

        private void FadeOutCompleted(object sender, EventArgs e)
        {
            this.content.Content = this.next;
            (this.Resources["FadeIn"] as Storyboard).Begin();
        }
    }
}
