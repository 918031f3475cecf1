/*
 * A tuner panel. Setup adds one Mekanik per instrument string around canvas2 in two columns. A
 * click on whiteLabel2 calls Helper.Stop, then GUI.Play with "fork" and the pitch chosen in
 * whiteLabel1's context menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Main.Common.Audio;
using Microsoft.Xna.Framework.Audio;

namespace Main.Controls.Tools.Tuner
{
	public partial class Tuner : UserControl
	{
		public void CloseClick(object sender, MouseButtonEventArgs e)
		{
			Helper.Stop();
		}
		public Tuner()
		{
			InitializeComponent();
			selectedPitch = whiteLabel1.ContextMenu.Items[0] as MenuItem;
		}
		
		public void Setup()
		{
			double canvasLeft = Canvas.GetLeft(canvas2);
			double canvasRight = canvasLeft + canvas2.Width;
			double canvasTop = Canvas.GetTop(canvas2);
			double canvasHeight = canvas2.Height;
			double numberOfStrings = App.instrument.Strings.Count;
			// An odd count is padded so both columns use the same rows; a five-string instrument
			// is laid out as six.
			if(App.instrument.Strings.Count % 2 != 0)
				numberOfStrings++;
			
			double spacing = canvasHeight / ((numberOfStrings -1)/2);
			int half = App.instrument.Strings.Count / 2;
			Mekanik mekanik;
			for(int i = 0; i < App.instrument.Strings.Count; i++)
			{
				mekanik = new Mekanik();
				mekanik.Text = App.instrument.Strings[i].Name+" String";
				mekanik.Frequency = (i+1).ToString()+"_loop";

				if(App.instrument.Name == "Banjo" && i == 4)
					mekanik.Text = "G String";

				// With 6 strings, strings 1-3 go on the right in rows 2, 1, 0 and strings 4-6 go
				// on the left in rows 0, 1, 2, with spacing canvasHeight / 2.5.
				if(i+1 <= numberOfStrings/2)
				{
					Canvas.SetLeft(mekanik, canvasRight);
					Canvas.SetTop(mekanik, canvasTop+(numberOfStrings/2 - 1 - i)*spacing);
				}
				else
				{
					mekanik.Reverse();
					Canvas.SetTop(mekanik, canvasTop+(i-half)*spacing);
					Canvas.SetLeft(mekanik, canvasLeft-45);
				}
				canvas1.Children.Add(mekanik);
			}
		}

		private void whiteLabel1_MouseUp(object sender, MouseButtonEventArgs e)
		{
            whiteLabel1.ContextMenu.IsOpen = true;
		}
		MenuItem selectedPitch;
		private void ContextMenu_MouseUp(object sender, MouseButtonEventArgs e)
		{
			if(e.Source is MenuItem)
			{
				selectedPitch.IsChecked = false;
				selectedPitch = (MenuItem)e.Source;
			}
		}

		private void whiteLabel2_MouseUp(object sender, MouseButtonEventArgs e)
		{
			Helper.Stop();
			// The chosen item's Uid must parse as a 16-bit integer.
			Main.Common.Audio.GUI.Play("fork", Convert.ToInt16(selectedPitch.Uid));
		}
	}
}
