namespace Main.Controls.Menu
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for Button.xaml
    /// </summary>
    public partial class Button : UserControl
    {
        public event ButtonClickHandler buttonClicked;

        public Button()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// MainMenu.clicked lets one click through per menu visit; the menu's Loaded resets it.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!MainMenu.clicked)
            {
                Common.Audio.GUI.Play("click");
                MainMenu.clicked = true;
                this.buttonClicked(this);
            }
        }

        /// <summary>
        /// The caption is the x:Name after "button": "buttonTuner" shows "Tuner".
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBlock.Text = this.Name.Substring("button".Length);
        }
    }
}
