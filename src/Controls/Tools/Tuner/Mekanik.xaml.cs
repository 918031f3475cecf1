using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Main.Common.Audio;

namespace Main.Controls.Tools.Tuner
{
	/// <summary>
	/// A tuning peg with its caption. A click sounds its string's looping tone, and a second click
	/// silences it again.
	/// </summary>
	public partial class Mekanik : UserControl
	{
		private string frequency;
		private bool selected;

		public Mekanik()
		{
			InitializeComponent();
		}

		public string Text
		{
			get { return label.Content as string; }
			set { label.Content = value; }
		}

		/// <summary>
		/// The name of the looping cue, e.g. "1_loop".
		/// </summary>
		public string Frequency
		{
			get { return frequency; }
			set { frequency = value; }
		}

		/// <summary>
		/// Puts the caption on the left, for the pegs left of the headstock.
		/// </summary>
		public void Reverse()
		{
			Canvas.SetLeft(label, -label.Width - 5);
			label.HorizontalContentAlignment = HorizontalAlignment.Right;
		}

		/// <summary>
		/// Gives the peg back its unselected look.
		/// </summary>
		public void FadeIn()
		{
			selected = false;
			(Resources["FadeIn"] as Storyboard).Begin();
		}

		/// <summary>
		/// Silences the tone. GUI.PlayLoop toggles, so calling it with the sounding name stops it.
		/// </summary>
		public void Stop()
		{
			GUI.PlayLoop(Frequency);
			FadeIn();
		}

		private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
		{
			Helper.Check(this);
			GUI.PlayLoop(Frequency);
			if(selected)
				FadeIn();
			else
			{
				selected = true;
				(Resources["Selected"] as Storyboard).Begin();
			}
		}
	}
}
