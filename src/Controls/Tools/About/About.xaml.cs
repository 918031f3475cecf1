/*
 * A user control that writes a fixed credits text into its text block when constructed and shows
 * App.AppTitle in its label once loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Main.Controls.Tools.About
{
	public partial class About : UserControl
	{
		public About()
		{
			InitializeComponent();
			textBlock.Text = "Version 3.0.3. Copyright © "+DateTime.Now.Year+" by Melroto all rights reserved. For news and updates please visit melroto.example. Special thanks to: Quillbird, Anna Berg, Mark Holt, Dan Reed, Stone Valley, IconCrate and Kenji Mori. \n\nFor live situations we recommend Brightline pickups.";
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			label.Content = App.AppTitle;
		}

		private void image1_MouseUp(object sender, MouseButtonEventArgs e)
		{
			
		}
	}
}
