/*
 * A user control drawing one string as a Line with a Shadow copy, plus a wider TransLine that
 * serves as the hit area and raises transClicked on right-button presses. A linked Sister string
 * follows this one: SetTop, Y1, Nr, SetColor and SetRed forward to it, so the pair moves,
 * renumbers and recolours together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Main.Controls.Tools.About;
using System.Windows.Media.Animation;

namespace Main.Controls.Tools.Chords.Classes
{
	public partial class WoundString : UserControl
	{
		public enum Colors
		{
			brown,
			silver,
			nylon,
			red
		}
		public TransClicked transClicked = null;
		public WoundString(Int32 nr, string name, Colors color, Int32 Gauge)
		{
			InitializeComponent();
			// The visible line stops two units short of the instrument width, while TransLine
			// spans the full width and starts 30 units to the left.
			X2 = App.instrument.Width-2;
			TransLine.X2 = App.instrument.Width;
			TransLine.Y1 = this.Y2;
			this.Nr = nr;
			// PlayNote reads this name for its note-name lookup.
			this.Name = name;
			this.Gauge = Gauge;
			this.color = color;
			
			SetColor();
			
			Canvas.SetLeft(TransLine, -30);
			Canvas.SetLeft(this, 2);
		}
		public void SetTop(double value, double SpaceBetweenDoubles)
		{
			Canvas.SetTop(this, value);
			// The sister sits SpaceBetweenDoubles lower: a top of 50 with spacing 4 puts it at 54.
			if(Sister != null)
				Sister.SetTop(value + SpaceBetweenDoubles, 0);
		}


		public double X1
		{
			get { return line.X1; }
			set { line.X1 = value; }
		}
		public double X2
		{
			get { return line.X2; }
			set
			{
				line.X2 = value;
				Shadow.X2 = value;
			}
		}

		public double Y2
		{
			get { return line.Y2; }
			set { line.Y2 = value; }
		}

		public double Y1
		{
			get { return line.Y1; }
			set
			{
				line.Y1 = value;
				Shadow.Y1 = value;
				if(Sister != null)
					sister.Y1 = value;
			}
		}

		private Int32 nr;
		public Int32 Nr
		{
			get { return nr; }
			set
			{
				nr = value;
				// Handlers receive TransLine as sender, so its Uid identifies the string number.
				TransLine.Uid = nr.ToString();
				if(Sister != null)
					Sister.Nr = value;
			}
		}

		public void SetTransparentLineThickness()
		{
			// Each string's hit band gets an equal share of the instrument height: 120 over 6
			// strings gives 20.
			TransLine.StrokeThickness = App.instrument.Height/App.instrument.NrOfStrings();
		}
		/// <summary>
		/// Brown, silver, nylon and red map to brushes in the resources. The partner string always
		/// copies this stroke.
		/// </summary>
		public void SetColor()
		{
			string colorString=string.Empty;
			if(Color == Colors.brown)
				colorString = "Brown";
			if(Color == Colors.silver)
				colorString = "Silver";
			if(Color == Colors.nylon)
				colorString = "Nylon";		
			if(Color == Colors.red)
				colorString = "Red";

			// as yields null if the resource is not a SolidColorBrush.
			Stroke = this.Resources[colorString] as SolidColorBrush;
			if(Sister != null)
				Sister.Stroke = this.Stroke;
		}

		public void SetRed()
		{
			Stroke = Brushes.Red;
			if(Sister != null )
				Sister.Stroke = Brushes.Red; 
		}
		public void Update(double top, double Y1in, double X2in, double SpaceBetweenDoubles)
		{
			this.SetTop(top, SpaceBetweenDoubles);
			Y1 = Y1in;
			X2 = X2in;
			TransLine.X2 = X2in;
			TransLine.Y1 = Y1in;
		}
		public Brush Stroke
		{
			get { return line.Stroke; }
			set { line.Stroke = value; }
		}


		private void TransClicked(object sender, MouseButtonEventArgs e)
		{
			// transClicked is invoked without a null check, so it must be assigned first.
			if(e.RightButton == MouseButtonState.Pressed)
			transClicked(TransLine, e);
		}

		private Colors color;
		internal Colors Color
		{
			get { return color; }
			set { color = value; }
		}

		public Double Gauge
		{
			get { return line.StrokeThickness; }
			set { line.StrokeThickness = value; }
		}

		private WoundString sister;
		public WoundString Sister
		{
			get { return sister; }
			set { sister = value; }
		}
	}
}
