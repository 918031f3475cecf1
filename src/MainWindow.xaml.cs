namespace Main
{
    using System.Windows;
    using Main.Controls.Menu;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The fader is the whole content. It starts on the sponsor screen, whose end brings the
        /// menu, and shows whatever tool a menu button picks.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            this.Title = App.AppTitle;
            this.Content = App.fader;

            App.menu.selected += new SelectedHandler(App.fader.Show);
            App.fader.Show(App.sponsor);
        }
    }
}
