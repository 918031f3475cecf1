/*
 * Models one chord or scale as a list of notes, each tied to a string number and a fret. When a
 * note is added or moved, its screen position comes from App.instrument's scale and the line of
 * its string. Its sound is the nearest entry in Instrument.fretboard plus a pitch offset. Notes
 * reach App.instrument.Strings by string number minus one, so the instrument's strings must be set
 * up first.
 */
using Main.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Main.Controls.Tools.Chords.Classes.PlayerItem
{
    public class PlayerItem
    {
        private string name;
        private string key;
        private Guid guid;
        private string description;
        private bool isChord;
        private bool saved;
        private List<Note> notes = new List<Note>();

        public void CreateEmptyItem(int number)
        {
            // A chord starts with one open (fret 0) note per string, numbered 1 to number, and a
            // scale starts empty. Each call gives the item a new Guid.
            if (IsChord)
                for (int i = 0; i < number; i++)
                {
                    AddNote(i + 1, 0);
                }
            guid = Guid.NewGuid();
        }

        public Note AddNote(int stringNr, int fretNr)
        {
            Note note = new Note(stringNr, fretNr);
            note.XCoord = Helper.GetCoord(fretNr);
            Helper.SetYCoordinate(note);
            SetFile(note, fretNr);
            notes.Insert(notes.Count, note);
            return note;
        }

        public Note updateNoteFromStringClick(int stringNr, int newFretNr)
        {
            // Indexes notes by string number minus one, which matches the order in which
            // CreateEmptyItem adds chord notes.
            Note note = notes[stringNr - 1];
            note.OldFret = note.FretNr;
            updateNoteFromNoteClick(note, newFretNr);
            return note;
        }

        public Note updateNoteFromNoteClick(Note n, int newFretNr)
        {
            // Keeps the previous fret in OldFret, then recomputes the sound file, the pitch and
            // both coordinates for the new fret.
            n.OldFret = n.FretNr;
            n.FretNr = newFretNr;
            SetFile(n, n.FretNr);
            n.XCoord = Helper.GetCoord(n.FretNr);

            Helper.SetYCoordinate(n);

            return n;
        }
        public void UpdateXCoord()
        {
            // Called after a zoom so that every note follows the new scale and string lines.
            foreach (Note item in notes)
            {
                item.XCoord = Helper.GetCoord(item.FretNr);
                Helper.SetYCoordinate(item);
            }
        }

        public void RemoveNote(Note n)
        {
            notes.Remove(n);
        }

        internal class Helper
        {
            /// <summary>
            /// Returns the midpoint between fret n−1 and fret n on a scale of this length. With
            /// scale 1200, fret 1 lands at about 1200 − 1200/2^(1/12) ≈ 67.4, and its midpoint is
            /// about 33.7. A muted note (fret −1) is drawn at the fret 0 position.
            /// </summary>
            public static float GetCoord(float fretNr)
            {
                if (fretNr == -1)
                    fretNr = 0;
                float scale = App.instrument.Scale;

                float previousFret = scale - (scale / (float)Math.Pow(2, (fretNr - 1) / 12));
                float fret = scale - (scale / (float)Math.Pow(2, fretNr / 12));

                return fret - (fret - previousFret) / 2;
            }

            public static void SetYCoordinate(Note note)
            {
                // Puts the note on the straight line through the string's two end points: slope a
                // = Δy / Δx, offset b = y1 − a·x1, and then y = a·x + b at the note's X.
                WoundString w = App.instrument.Strings[note.StringNr - 1];

                Point p1 = new Point(w.X1, w.Y1);
                Point p2 = new Point(w.X2, w.Y2);

                double deltaY = p2.Y - p1.Y;
                double deltaX = p2.X - p1.X;

                double a = deltaY / deltaX;
                double b = p1.Y - a * p1.X;

                note.YCoord = a * note.XCoord + b;
            }
        }

        private void SetFile(Note note, int fretNr)
        {
            // Picks the fretboard entry closest to the fret and stores the difference as Pitch.
            // With entries {0, 5, 10} and fret 7 the differences are 7, 2 and −3, so FileNr is 5
            // and Pitch is 2. On a tie the earlier entry stays because the test is strict, and an
            // entry 100 or more frets away is never picked.
            int smallest = 100, tempInt;

            for (int i = 0; i < Instrument.fretboard.Length; i++)
            {
                tempInt = Instrument.fretboard[i];
                tempInt = fretNr - tempInt;
                if (Math.Abs(tempInt) < smallest)
                {
                    note.FileNr = Instrument.fretboard[i];
                    note.Pitch = tempInt;
                    smallest = Math.Abs(tempInt);
                }
            }
        }

        public double FindCentrumCoord()
        {
            // Returns the midpoint of the largest coordinate and the smallest positive one, so 100
            // and 300 give 200. If no coordinate is above 0 it returns 0. Every note must have its
            // PlayNote set.
            double max = 0;
            double min = 9999;
            foreach (Note note in notes)
            {
                if (note.PlayNote.GetCoord() > max)
                    max = note.PlayNote.GetCoord();
                if ((note.PlayNote.GetCoord() > 0) && (note.PlayNote.GetCoord() < min))
                    min = note.PlayNote.GetCoord();
            }
            if (min != 9999)
                return max - (max - min) / 2;

            else
                return 0;
        }

        public bool IsSaved
        {
            get { return saved; }
            set { saved = value; }
        }
        public int GetPause()
        {
            if (isChord)
                return 50;
            else
                return 600;
        }
        public bool IsChord
        {
            get { return isChord; }
            set { isChord = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        internal List<Note> Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public override string ToString()
        {
            return name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    public class Note : IComparable
    {
        public int OldFret
        {
            get { return oldFret; }
            set { oldFret = value; }
        }
        int fretNr;
        int stringNr;
        int pitch;
        int fileNr;
        PlayNote playNote;
        double xCoord;
        double yCoord;
        /// <summary>
        /// OldFret starts at −3, which differs from the open (0) and muted (−1) fret values.
        /// </summary>
        int oldFret = -3;

        public Note(int stringNr, int fretNr)
        {
            this.fretNr = fretNr;
            this.stringNr = stringNr;
        }
        public override string ToString()
        {
            return stringNr + " , " + fretNr.ToString();
        }
        public int CompareTo(object obj)
        {
            // Sorts by string ascending, then by fret descending on the same string: (1,3), (1,5),
            // (2,0) sort as (1,5), (1,3), (2,0).
            if (this.stringNr == ((Note)obj).StringNr)
                return ((Note)obj).fretNr.CompareTo(fretNr);

            return stringNr.CompareTo(((Note)obj).stringNr);
        }

        public double YCoord
        {
            get { return yCoord; }
            set { yCoord = value; }

        }
        public double XCoord
        {
            get { return xCoord; }
            set { xCoord = value; }
        }
        public PlayNote PlayNote
        {
            get { return playNote; }
            set { playNote = value; }
        }
        public int FileNr
        {
            get { return fileNr; }
            set { fileNr = value; }
        }
        public int Pitch
        {
            get { return pitch; }
            set { pitch = value; }
        }
        public int FretNr
        {
            get { return fretNr; }
            set { fretNr = value; }
        }
        public int StringNr
        {
            get { return stringNr; }
            set { stringNr = value; }
        }

        public void Play()
        {
            // PlayNote must be assigned before this is called.
            playNote.Play();
        }
    }
}
