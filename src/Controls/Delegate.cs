/*
 * Declares a void delegate type whose only argument is a UserControl.
 */
using System.Windows.Controls;

namespace Main.Controls
{
	public delegate void CloseHandler(UserControl tool);
}
