/*
 * Declares void delegate types receiving either a UserControl or a Button.
 */
using System.Windows.Controls;

namespace Main.Controls.Menu
{
	public delegate void SelectedHandler(UserControl uc);
	public delegate void ButtonClickHandler(Button button);
}
