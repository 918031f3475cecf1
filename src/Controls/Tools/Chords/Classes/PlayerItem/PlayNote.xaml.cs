/*
 * A round marker on a canvas for one note on one string, labelled with its fret number, or X when
 * FretNr is -1. The constructor sizes it from a width, links it into the Note and places it from
 * the string's top and the note's coordinates, so Note must be set before Streng. Hovering shows
 * the note name from Helper. Remove starts the Unload storyboard, and UnloadedAnimationCompleted
 * detaches handlers and leaves the parent Canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Main.Controls.Tools.Chords.Classes;
using Main.Common.Audio;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Microsoft.Xna.Framework.Audio;

namespace Main.Controls.Tools.Chords.Classes.PlayerItem
{
	public partial class PlayNote : UserControl
	{
		/// <summary>
		/// Holds twelve chromatic names from A in a linked list; GetNoteName steps fretNr times
		/// from the string's open name and wraps from G# to A, so "E" at fret 3 or 15 gives "G".
		/// </summary>
		internal class Helper
		{
			static Helper()
			{
				noteNameListLL = new LinkedList<string>();
				noteNameListLL.AddLast("A");
				noteNameListLL.AddLast("Bb");
				noteNameListLL.AddLast("B");
				noteNameListLL.AddLast("C");
				noteNameListLL.AddLast("C#");
				noteNameListLL.AddLast("D");
				noteNameListLL.AddLast("D#");
				noteNameListLL.AddLast("E");
				noteNameListLL.AddLast("F");
				noteNameListLL.AddLast("F#");
				noteNameListLL.AddLast("G");
				noteNameListLL.AddLast("G#");
			}
			public static string GetNoteName(int fretNr, string stringName)
			{
				LinkedListNode<string> node = noteNameListLL.Find(stringName);
				if(fretNr < 0)
					return "X";
				bool found = false;
				int nr = 0;
				while(!found)
				{
					if(nr == fretNr)
						found = true;
					else
						node = node.Next == null ? noteNameListLL.First : node.Next;
					nr++;
				}
				return node.Value;
			}
			private static LinkedList<string> noteNameListLL;
		}
		/// <summary>
		/// Used for FretNr 0 or -1; as a static initializer it reads NutWidth once, when the type
		/// is first used.
		/// </summary>
		private static double ZeroFretCoord = -(App.instrument.NutWidth * 1.5);
		/// <summary>
		/// flipTrans is static, so every marker that has applied it shares one transform, and a
		/// call here flips all of them.
		/// </summary>
		public void RotateNote(int x, int y)
		{
			RenderTransformOrigin = new Point(0.5, 0.5);
			flipTrans.ScaleX = x;
			flipTrans.ScaleY = y;
			RenderTransform = flipTrans;
		}
		public WoundString Streng
		{
			get { return streng; }
			set
			{
				// Replaces the fret label that name held during construction; the hover lookup
				// needs the string's name.
				streng = value;
				name = streng.Name;
				if(note.FretNr == - 1)
					streng.SetRed();
			}
		}
		private WoundString streng;
		
		private Note note;
		public Note Note
		{
			get { return note; }
			set { note = value; }
		}
		private string name;

		private static int finalWidth;
		private static readonly ScaleTransform flipTrans = new ScaleTransform();
		private Storyboard story;
		public PlayNote(int width, Note note, bool rotated, WoundString streng)
		{
			InitializeComponent();
			this.story = this.Resources["Flash"] as Storyboard;

			Note = note;

			note.PlayNote = this;

			ellipse1.Width = width;
			ellipse1.Height = width;

			// The control is two units wider than the inner ellipse: width 20 gives 22 and a label
			// viewbox of (int)(22 * 0.55) = 12.
			int summa = width + 2;
			Width = summa;
			Height = summa;
			grid.Width = summa;
			grid.Height = summa;
			ellipse2.Width = summa;
			ellipse2.Height = summa;

			finalWidth = (int)(summa * 0.55);
			viewBox.Width = finalWidth;
			viewBox.Height = finalWidth;

			if(note.FretNr == -1)
				name = "X";
			else
				name = note.FretNr.ToString();
			textBlock.Text = name;

			if(rotated)
				RotateNote(-1, 1);

			Streng = streng;
			Canvas.SetTop(this, GetTop());

			double coord = ZeroFretCoord;
			if(Note.FretNr > 0)
				coord = Note.XCoord - Width / 2;
			Canvas.SetLeft(this, coord);
		}

		private void ThisMouseEnter(object sender, MouseEventArgs e)
		{
			string noteName = Helper.GetNoteName(note.FretNr,name);
			textBlock.Text = noteName;
			if(note.FretNr != -1)
				(Resources["Over"] as Storyboard).Begin();
		}

		private void ThisMouseLeave(object sender, MouseEventArgs e)
		{
			if(note.FretNr >= 0)
				textBlock.Text = note.FretNr.ToString();
			else
				textBlock.Text = "X";
		}

		public void Play()
		{
			// Dispatcher.Invoke runs the flash synchronously on the storyboard's dispatcher
			// thread, so Play can be called from other threads.
			story.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(
			delegate()
			{
				story.Begin();
			}));
		}

		public double GetCoord()
		{
			return Canvas.GetLeft(this);
		}

		private void ThisMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Begin.Play is called only when Begin.IsPlaying is false, the note isn't muted and
			// the left button is down.
			if(!Begin.IsPlaying && note.FretNr != -1 && e.LeftButton == MouseButtonState.Pressed)
				Begin.Play(this);
		}

		public void Remove()
		{
			// Restores the colour SetRed replaced when OldFret or FretNr is -1.
			if(note.OldFret == -1 || note.FretNr == -1)
				streng.SetColor();
			(Resources["Unload"] as Storyboard).Begin();
		}

		public void UnloadedAnimationCompleted(object sender, EventArgs e)
		{
			(Resources["Unload"] as Storyboard).Completed -= new EventHandler(UnloadedAnimationCompleted);

			DataContext = null;
			streng = null;
			
			MouseEnter -= new MouseEventHandler(ThisMouseEnter);
			MouseLeave -= new MouseEventHandler(ThisMouseLeave);
			MouseDown -= new MouseButtonEventHandler(ThisMouseUp);
			if(Parent != null)
				(Parent as Canvas).Children.Remove(this);
		}

		private double GetTop()
		{
			// Centres the marker on the note's offset: a string top of 100, YCoord 5 and Width 22
			// give 94, or 97 when the string has a Sister.
			double spacer = Canvas.GetTop(streng) + Note.YCoord - Width / 2;
			if(streng.Sister != null)
			{

				return spacer + 3;
			}
			else
				return spacer;
		}

		private void userControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(note.FretNr == -1)
			(Resources["X"] as Storyboard).Begin(this);
		}
	}
}
