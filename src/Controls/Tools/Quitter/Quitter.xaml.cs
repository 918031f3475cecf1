using System.Windows;
using System.Windows.Controls;

namespace Main.Controls.Tools.Quitter
{
	/// <summary>
	/// The menu's Quit: the program ends as soon as this screen is shown.
	/// </summary>
	public partial class Quitter : UserControl
	{
		public Quitter()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Application.Current.Shutdown();
		}
	}
}
