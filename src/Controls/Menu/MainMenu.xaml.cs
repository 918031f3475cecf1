/*
 * Main menu whose six buttons each carry one of the App's tool controls as their DataContext. A
 * click on any of them raises selected with that control, so the subscriber decides what to show.
 */
namespace Main.Controls.Menu
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Shared by every MainMenu instance and reset to false each time a menu loads.
        /// </summary>
        public static bool clicked;

        static MainMenu()
        {
        }

        public event SelectedHandler selected;

        public MainMenu()
        {
            this.InitializeComponent();

            this.buttonInfo.DataContext = App.aboutTool;
            this.buttonMusic.DataContext = App.player;
            this.buttonMetronome.DataContext = App.metronome;
            this.buttonTuner.DataContext = App.tuner;
            this.buttonChords.DataContext = App.chords;
            this.buttonQuit.DataContext = App.quit;

            this.buttonInfo.buttonClicked += new ButtonClickHandler(this.ButtonClick);
            this.buttonMusic.buttonClicked += new ButtonClickHandler(this.ButtonClick);
            this.buttonMetronome.buttonClicked += new ButtonClickHandler(this.ButtonClick);
            this.buttonTuner.buttonClicked += new ButtonClickHandler(this.ButtonClick);
            this.buttonChords.buttonClicked += new ButtonClickHandler(this.ButtonClick);
            this.buttonQuit.buttonClicked += new ButtonClickHandler(this.ButtonClick);
        }

        private void ButtonClick(Button sender)
        {
            // A subscriber must be attached to selected before any click. The payload is null when
            // the button's DataContext is not a UserControl.
            this.selected(sender.DataContext as UserControl);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            clicked = false;
        }
    }
}
