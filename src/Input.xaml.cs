namespace Main
{
    using System.IO;
    using System.Windows;
    using Main.Common;

    /// <summary>
    /// Asks for the instrument when the command line names none that has a Settings.tmt. It shows
    /// itself modally from the constructor; the pick becomes App.CommandLine.
    /// </summary>
    public partial class Input : Window
    {
        public Input()
        {
            this.InitializeComponent();

            DirectoryInfo instruments = new DirectoryInfo(App.ApplicationPath);
            if (instruments.Exists)
            {
                foreach (DirectoryInfo folder in instruments.GetDirectories())
                {
                    if (Reader.Exists(Path.Combine(folder.FullName, "Settings.tmt")))
                    {
                        this.listBox1.Items.Add(folder.Name);
                    }
                }
            }

            // This runs during start-up, before the main window exists: closing the only window
            // would end the program.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            bool? picked = this.ShowDialog();
            Application.Current.ShutdownMode = ShutdownMode.OnLastWindowClose;

            if (picked != true)
            {
                // No instrument: the main window is not opened and the program ends.
                App.CommandLine = string.Empty;
                Application.Current.StartupUri = null;
                Application.Current.Shutdown();
            }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            if (this.listBox1.SelectedItem != null)
            {
                App.CommandLine = this.listBox1.SelectedItem.ToString();
                this.DialogResult = true;
            }
        }
    }
}
