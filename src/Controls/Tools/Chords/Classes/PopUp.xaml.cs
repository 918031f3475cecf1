/*
 * Two-field input popup whose confirm label is visible only while the first text box has text.
 * Confirm raises closed with both texts, and cancel raises it with two nulls. The control
 * subscribes to its own empty event, which fades the confirm label in or out on each change
 * between empty and non-empty.
 */
namespace Main.Controls.Tools.Chords.Classes
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PopUp.xaml
    /// </summary>
    public partial class PopUp : UserControl
    {
        /// <summary>
        /// Starts true to match the confirm label being faded out in the constructor.
        /// </summary>
        private bool emptyText = true;

        public event PopUpClosedHandler closed;

        public event EmptyTextHandler empty;

        public PopUp()
        {
            this.InitializeComponent();
            this.empty += new EmptyTextHandler(this.PopUp_empty);

            this.whiteLabel1.FadeOut();
        }

        private void whiteLabel1_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Confirm does nothing while the first box is empty.
            if (!this.emptyText)
            {
                this.closed(this, this.textBox1.Text, this.textBox2.Text);
            }
        }

        private void whiteLabel2_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.closed(this, null, null);
        }

        private void textBox1_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // empty is raised when the text becomes empty and when the first character arrives,
            // not on every keystroke.
            if (this.textBox1.Text.Length == 0)
            {
                this.emptyText = true;
                this.empty();
            }
            else if (this.emptyText)
            {
                this.emptyText = false;
                this.empty();
            }
        }

        private void PopUp_empty()
        {
            if (this.emptyText)
            {
                this.whiteLabel1.FadeOut();
            }
            else
            {
                this.whiteLabel1.FadeIn();
            }
        }
    }
}
