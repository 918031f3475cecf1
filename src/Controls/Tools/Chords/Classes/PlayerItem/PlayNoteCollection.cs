/*
 * A singleton grid of PlayNote markers indexed by fret (0 to NumberOfFrets) and zero-based string.
 * It is sized from App.instrument when GetInstance first runs and is never resized. Muted notes
 * share fret slot 0 with open notes. Remove and RemoveAll clear slots and start each marker's own
 * Remove animation.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Main.Controls.Tools.Chords.Classes.PlayerItem
{
    class PlayNoteCollection
    {
		private static PlayNoteCollection instance = null;
		private PlayNote[,] fretBoard;
		private PlayNoteCollection()
		{
			fretBoard = new PlayNote[App.instrument.NumberOfFrets+1, App.instrument.NrOfStrings()];
		}
		public static PlayNoteCollection GetInstance()
		{
			if(instance == null)
			{
				instance = new PlayNoteCollection();
			}
			return instance;
		}
        /// <returns>if there is no object in fretboard slot</returns>
        public bool EmptySlot(int fretNr, int stringNr)
		{
            // fretNr is a direct index; stringNr is one-based.
            if(fretBoard[fretNr, stringNr-1] == null)
				return true;
			else
				return false;
		}
        public bool Add(PlayNote playNote)
        {
            int stringIndex = playNote.Note.StringNr - 1;
			int fretIndex = playNote.Note.FretNr;
			// Muted notes always overwrite slot 0.
			if(fretIndex < 0)
			{
                fretBoard[0,stringIndex] = playNote;
                return true;
			}
            else
            {
                // An occupied slot is replaced only if its note's OldFret is -1; otherwise Add
                // returns false and stores nothing.
                if(fretBoard[fretIndex, stringIndex] == null || fretBoard[fretIndex, stringIndex].Note.OldFret == -1)
    			{
                    fretBoard[fretIndex, stringIndex] = playNote;		
    				return true;
    			}
                else
                    return false;
            }
		}
		public void Remove(PlayNote pl)
		{
			int fretIndex = pl.Note.FretNr;
			// Unless OldFret is -3, the slot comes from OldFret: FretNr 7 with OldFret 5 clears
			// [5, string-1], and negative values clear slot 0.
			if(pl.Note.OldFret != -3)
				fretIndex = pl.Note.OldFret;
			int stringNr = pl.Note.StringNr;
			if(fretIndex < 0)
				fretIndex = 0;

			fretBoard[fretIndex,stringNr-1] = null;
			pl.Remove();
		}
		public void RemoveAll()
		{
			int fretUpperBound = fretBoard.GetUpperBound(0);
			int stringUpperBound = fretBoard.GetUpperBound(1);
			for(int i = 0; i <= fretUpperBound; i++)
			{
				for(int j = 0; j <= stringUpperBound; j++)
				{
					if(fretBoard[i,j] != null)
					{
						fretBoard[i,j].Remove();
						fretBoard[i,j] = null;
					}
				}
			}
		}

        public void ReverseAll(int x, int y)
        {
            int fretUpperBound = fretBoard.GetUpperBound(0);
			int stringUpperBound = fretBoard.GetUpperBound(1);
			for(int i = 0; i <= fretUpperBound; i++)
			{
				for(int j = 0; j <= stringUpperBound; j++)
				{
					if(fretBoard[i,j] != null)
                        fretBoard[i,j].RotateNote(x,y);
				}
			}
        }
    }
}
