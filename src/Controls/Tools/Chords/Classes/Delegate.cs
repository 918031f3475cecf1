/*
 * Declares the chord tools' delegate types, among them the Line-plus-mouse-event callback
 * WoundString raises on right-button presses, and callbacks carrying a name and description, a
 * PlayerItem list or a bool.
 */
using System.Windows.Input;
using System.Windows.Shapes;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using System.Collections.Generic;

namespace Main.Controls.Tools.Chords.Classes
{
	public delegate void TransClicked(Line sender, MouseEventArgs e);
	public delegate void PopUpClosedHandler(object sender, string name, string desc);
	public delegate void ClosedEventHandler(object sender, List<PlayerItem.PlayerItem> items);
	public delegate void SaveClosedHandler(object sender, bool result);
	public delegate void EmptyTextHandler();
}
