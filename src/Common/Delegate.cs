/*
 * Declares void delegate types taking a string, a string with a key, or a bool.
 */
namespace Main.Common
{
	public delegate void LineReadWithKey(string retVal, string key);
	public delegate void LineRead(string retVal);
	public delegate void SelectedItemChangedHandler(bool b);
}
