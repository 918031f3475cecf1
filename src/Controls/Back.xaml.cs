/*
 * Back button pinned at canvas position (15, 230) that plays a click and closes the fader. The
 * clicked flag lets it do this only once per load, so repeated clicks cannot close the fader
 * twice.
 */
namespace Main.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for Back.xaml
    /// </summary>
    public partial class Back : UserControl
    {
        private bool clicked;

        public Back()
        {
            this.InitializeComponent();
            Canvas.SetLeft(this, 15);
            Canvas.SetTop(this, 230);
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.clicked)
            {
                Common.Audio.GUI.Play("click");
                this.clicked = true;
                Fader.Close();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading again re-arms the button for the next visit.
            this.clicked = false;
        }
    }
}
