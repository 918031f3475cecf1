/*
 * Declares a parameterless delegate type and a sender-plus-EventArgs delegate type.
 */
namespace Main.Common.Audio
{
	public delegate void FinishedEventHandler();
	public delegate void DonePlaying(object sender, System.EventArgs e);
}
