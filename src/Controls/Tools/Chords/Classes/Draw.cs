using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Main.Common;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using Main.Properties;

namespace Main.Controls.Tools.Chords.Classes
{
    /// <summary>
    /// The fretboard drawn from App.instrument, with its strings and the selected item's note
    /// markers. x = 0 is fret 0, the nut lies left of it, and fret n is at
    /// Scale − Scale / 2^(n/12).
    /// </summary>
    public class Draw : Canvas
    {
        private readonly ScaleTransform mirror = new ScaleTransform();
        private bool reversed;

        /// <summary>
        /// canvas1 is a zero-size point at the bottom centre, so the board centres itself above
        /// it, clear of the labels along the bottom.
        /// </summary>
        public Draw()
        {
            Instrument instrument = App.instrument;
            Width = instrument.Width;
            Height = instrument.Height;
            Canvas.SetLeft(this, -Width / 2);
            Canvas.SetTop(this, -Height - 60);
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = mirror;

            Brush wood = new SolidColorBrush(instrument.TypeOfWood == 0 ? Color.FromRgb(0x4A, 0x2C, 0x1A) : Color.FromRgb(0x1C, 0x1C, 0x1C));
            AddRectangle(0, 0, Width, Height, wood);
            AddRectangle(0, 0, Width, instrument.SizeOfBinding, Brushes.Ivory);
            AddRectangle(0, Height - instrument.SizeOfBinding, Width, instrument.SizeOfBinding, Brushes.Ivory);
            AddRectangle(-instrument.NutWidth, 0, instrument.NutWidth, Height, Brushes.Ivory);

            for (int n = 1; n <= instrument.NumberOfFrets; n++)
            {
                Line fret = new Line();
                fret.X1 = FretX(n);
                fret.X2 = fret.X1;
                fret.Y2 = Height;
                fret.Stroke = Brushes.Silver;
                fret.StrokeThickness = 2;
                Children.Add(fret);
            }

            double dotSize = Height / 8d;
            foreach (int inlay in instrument.Inlays)
            {
                Ellipse dot = new Ellipse();
                dot.Width = dotSize;
                dot.Height = dotSize;
                dot.Fill = Brushes.WhiteSmoke;
                Canvas.SetLeft(dot, PlayerItem.PlayerItem.Helper.GetCoord(inlay) - dotSize / 2);
                Canvas.SetTop(dot, (Height - dotSize) / 2);
                Children.Add(dot);
            }

            foreach (WoundString w in instrument.Strings)
            {
                w.transClicked = StringClicked;
                Children.Add(w);
                if (w.Sister != null)
                {
                    w.Sister.transClicked = StringClicked;
                    Children.Add(w.Sister);
                }
            }

            instrument.SelectedItemChanged += DrawNotes;
            if (Settings.Default.Reversed)
                Rotate();
        }

        /// <summary>
        /// A WPF element has one parent, so the strings come off before a new Draw takes them.
        /// </summary>
        public void Clean()
        {
            App.instrument.SelectedItemChanged -= DrawNotes;
            PlayNoteCollection.GetInstance().RemoveAll();
            foreach (WoundString w in App.instrument.Strings)
            {
                Children.Remove(w);
                if (w.Sister != null)
                    Children.Remove(w.Sister);
            }
        }

        /// <summary>
        /// Mirrors the board left to right, and turns the markers back so their numbers read.
        /// </summary>
        public void Rotate()
        {
            reversed = !reversed;
            int x = reversed ? -1 : 1;
            mirror.ScaleX = x;
            PlayNoteCollection.GetInstance().ReverseAll(x, 1);
        }

        /// <summary>
        /// Puts a marker on each note of the selected item; with clear set, the old markers leave
        /// first.
        /// </summary>
        public void DrawNotes(bool clear)
        {
            if (clear)
                PlayNoteCollection.GetInstance().RemoveAll();

            PlayerItem.PlayerItem item = App.instrument.GetSelectedItem();
            if (item != null)
            {
                foreach (Note note in item.Notes)
                    AddPlayNote(note);
            }
        }

        private void AddPlayNote(Note note)
        {
            PlayNote playNote = new PlayNote(App.instrument.NoteSize, note, reversed, App.instrument.Strings[note.StringNr - 1]);
            playNote.MouseRightButtonDown += NoteClicked;
            if (PlayNoteCollection.GetInstance().Add(playNote))
                Children.Add(playNote);
        }

        /// <summary>
        /// A right-click on a string: a chord's note on that string moves to the fret under the
        /// pointer, and a scale gets a new note there unless one is already in that slot.
        /// </summary>
        private void StringClicked(Line sender, MouseEventArgs e)
        {
            PlayerItem.PlayerItem item = App.instrument.GetSelectedItem();
            if (item == null)
                return;

            int stringNr = Convert.ToInt32(sender.Uid);
            int fret = FretAt(e.GetPosition(this).X);
            PlayNoteCollection collection = PlayNoteCollection.GetInstance();
            if (item.IsChord)
            {
                Note note = item.updateNoteFromStringClick(stringNr, fret);
                collection.Remove(note.PlayNote);
                AddPlayNote(note);
            }
            else if (collection.EmptySlot(fret, stringNr))
            {
                AddPlayNote(item.AddNote(stringNr, fret));
            }
        }

        /// <summary>
        /// A right-click on a marker: on a chord an open note is muted and any other opened, on a
        /// scale the note leaves.
        /// </summary>
        private void NoteClicked(object sender, MouseButtonEventArgs e)
        {
            PlayNote playNote = sender as PlayNote;
            Note note = playNote.Note;
            PlayerItem.PlayerItem item = App.instrument.GetSelectedItem();
            if (item.IsChord)
            {
                item.updateNoteFromNoteClick(note, note.FretNr == 0 ? -1 : 0);
                PlayNoteCollection.GetInstance().Remove(playNote);
                AddPlayNote(note);
            }
            else
            {
                item.RemoveNote(note);
                PlayNoteCollection.GetInstance().Remove(playNote);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The fret space under x: left of fret 1 is 0, and past the last fret is the last fret.
        /// </summary>
        private int FretAt(double x)
        {
            int fret = 0;
            while (fret < App.instrument.NumberOfFrets && x > FretX(fret))
                fret++;
            return fret;
        }

        private static double FretX(int n)
        {
            return App.instrument.Scale - App.instrument.Scale / Math.Pow(2, n / 12d);
        }

        private void AddRectangle(double left, double top, double width, double height, Brush fill)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.Width = width;
            rectangle.Height = height;
            rectangle.Fill = fill;
            Canvas.SetLeft(rectangle, left);
            Canvas.SetTop(rectangle, top);
            Children.Add(rectangle);
        }
    }
}
