/*
 * Holds the fretboard model shared through App.instrument: the strings and their on-screen
 * geometry, the scale length used to place frets, and the list of chords or scales being edited
 * with a selected index. AddString parses the strings and Setup positions them; Zoom rescales the
 * geometry and positions the strings again. AddFiles fills the static fretboard array, which
 * PlayerItem reads when choosing a sound file for a note. Changing the selection raises
 * SelectedItemChanged.
 */
using Main.Common;
using Main.Controls.Tools.Chords.Classes;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Main.Common
{
    public class Instrument
    {
        private int sizeOfBinding = 4;
        private int height = 130;
        private const int numberOfFrets = 22;
        private int noteSize = 34;
        private float scale = 1200;
        private const int slope = 4;
        private int[] inlays = new int[]{ 3, 5, 7, 10, 12, 15 };
        private const int nutWidth = 15;
        private string name;
        private int typeOfWood;
        private int selectedIndex;
        private bool zoomed;
        private bool stringDoubles;

        public event SelectedItemChangedHandler SelectedItemChanged;

        internal List<WoundString> Strings = new List<WoundString>();
        public static int[] fretboard;

        private List<PlayerItem> playerItems = new List<PlayerItem>();

        /// <summary>
        /// Expects a line like "note,color,gauge," with a trailing comma, because each field is
        /// read up to the next comma.
        /// </summary>
        public void AddString(string input)
        {

            string note = GetValueFromString(ref input);
            WoundString.Colors color = (WoundString.Colors)Convert.ToInt16(GetValueFromString(ref input));
            int gauge = Convert.ToInt16(GetValueFromString(ref input));

            WoundString w = new WoundString(0, note, color, gauge);
            Strings.Add(w);
            if (StringDoubles)
                w.Sister = new WoundString(0, note, color, gauge);


        }
        /// <summary>
        /// Sets the instrument name and positions all strings.
        /// </summary>
        public void Setup()
        {

            Name = App.CommandLine;

            double fromTop = 4;
            // Worked numbers for Height 130 and six strings: top 7.8, bottom 114.4, space 22.88
            // and doubleX about 4.58. Each string's Y1 starts at 4 and drops by slopeStep, 8/6 ≈
            // 1.33.
            double slopeStep = Slope * 2d / Strings.Count;
            double top = 0.06 * Height;
            double bottom = Height - 2 * top;
            double space;
            double doubleX = bottom * 0.04;
            // With doubled strings the spacing shrinks by doubleX, and doubleX * 2 is passed to
            // each string along with its top.
            if (!StringDoubles)
                space = bottom / (Strings.Count - 1);
            else
                space = bottom / (Strings.Count - 1) - doubleX;

            for (int i = 0; i < Strings.Count; i++)
            {
                WoundString w = Strings[i];
                // Strings are numbered from 1 in list order, and notes reach them by that number
                // minus one.
                w.Nr = i + 1;
                w.SetTop(space * i + top, doubleX * 2);
                w.Y1 = fromTop;
                w.SetTransparentLineThickness();
                fromTop -= slopeStep;

            }

        }

        private string GetValueFromString(ref string input)
        {

            // Takes the text before the first comma and cuts it and the comma from input:
            // "E,2,46," gives "E" and leaves "2,46,".
            string returnValue = input.Substring(0, input.IndexOf(','));
            input = input.Substring(input.IndexOf(',') + 1);

            return returnValue;
        }

        public void AddFiles(string frets)
        {

            // The list needs a trailing comma: "0,5,10," splits into four parts, so the array has
            // three entries, and the loop reads one value per comma until the text is empty.
            fretboard = new int[frets.Split(',').Length - 1];
            string val;

            int i = 0;

            while (frets.Length >= 1)
            {
                val = frets.Substring(0, frets.IndexOf(','));
                fretboard[i] = Convert.ToInt16(val);

                frets = frets.Substring(frets.IndexOf(',') + 1);
                i++;
            }

        }

        public void DeleteItem(Guid g)
        {
            PlayerItem item;
            for (int i = 0; i < playerItems.Count; i++)
            {
                item = playerItems[i];
                // Only the first item with a matching Guid is removed; setting i past Count ends
                // the loop.
                if (item.Guid == g)
                {
                    playerItems.RemoveAt(i);
                    i = playerItems.Count + 1;
                }
            }
            // A step of 1000 pushes selectedIndex + i past Count for any list of up to 1000 items,
            // so the selection goes back to the first item.
            SetSelectedItem(1000);
        }
        
        public void CreateEmptyItem(bool IsChord)
        {
            // The whole list is replaced by one unsaved item with a new Guid. A chord gets one
            // fret-0 note per string, and a scale starts with no notes.
            playerItems.Clear();
            PlayerItem newItem = new PlayerItem();
            newItem.IsChord = IsChord;
            newItem.IsSaved = false;
            newItem.CreateEmptyItem(App.instrument.Strings.Count);
            playerItems.Add(newItem);

            SetSelectedItem(1000);
        }
        public PlayerItem GetSelectedItem()
        {
            if (playerItems.Count != 0)
                return playerItems[selectedIndex];
            else
                return null;
        }
        public int SetSelectedItem(int i)
        {
            if (playerItems != null)
            {
                // Moving past the last item wraps to 0. The return value is selectedIndex + i
                // after the update. With three items, index 0 → 1 returns 2, and index 2 → 0
                // returns 1.
                if (selectedIndex + i >= playerItems.Count)
                    selectedIndex = 0;
                else
                    selectedIndex += i;

                SelectedItemChanged(true);
                return selectedIndex + i;
            }
            return -1;
        }

        public void Zoom()
        {
            // The factors 1.25 and 0.8 undo each other, but the integer fields are truncated:
            // NoteSize goes 34 → 27 → 33, while Height goes 130 → 104 → 130.
            if (zoomed == true)
            {
                App.instrument.Scale = (float)(App.instrument.Scale * 1.25);
                App.instrument.Height = (int)(App.instrument.Height * 1.25);
                App.instrument.NoteSize = (int)(App.instrument.NoteSize * 1.25);

                zoomed = false;
            }
            else
            {
                App.instrument.Scale = (float)(App.instrument.Scale * 0.8);
                App.instrument.Height = (int)(App.instrument.Height * 0.8);
                App.instrument.NoteSize = (int)(App.instrument.NoteSize * 0.8);

                zoomed = true;
            }

            // Recomputes the same string layout as Setup for the new Height and passes Update the
            // new Width minus 2.
            double fromTop = 4;
            double slopeStep = Slope * 2d / Strings.Count;
            // Uses 0.06 of the height as the top margin, as Setup does.
            double top = 0.06 * Height;
            double bottom = Height - 2 * top;
            double space;
            double doubleX = bottom * 0.04;
            if (!StringDoubles)
                space = bottom / (Strings.Count - 1);
            else
                space = bottom / (Strings.Count - 1) - doubleX;

            WoundString w;
            for (int i = 0; i < Strings.Count; i++)
            {
                w = Strings[i];

                w.Update(space * i + top, fromTop, App.instrument.Width - 2, doubleX * 2);
                fromTop -= slopeStep;
            }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int[] Inlays
        {
            get { return inlays; }
            set { inlays = value; }
        }

        public int Slope
        {
            get { return slope; }
        }
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        public int SizeOfBinding
        {
            get { return sizeOfBinding; }
            set { sizeOfBinding = value; }
        }
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        public float Width
        {
            // Distance from the nut to the last fret, scale − scale / 2^(22/12). With scale 1200
            // this is about 1200 − 336.7 ≈ 863.3. The setter solves the same formula for scale.
            get { return scale - scale / (float)Math.Pow(2, numberOfFrets / 12f); }
            set { scale = value / (1 - 1 / (float)Math.Pow(2, numberOfFrets / 12f)); }
        }
        public int TypeOfWood
        {
            get { return typeOfWood; }
            set { typeOfWood = value; }
        }
        public int NutWidth
        {
            get { return nutWidth; }
        }
        public int NoteSize
        {
            get { return noteSize; }
            set { noteSize = value; }
        }
        public int NumberOfFrets
        {
            get { return numberOfFrets; }
        }
        public bool StringDoubles
        {
            get { return stringDoubles; }
            set { stringDoubles = value; }
        }
        public int NrOfStrings()
        {
            return Strings.Count;
        }

        public List<PlayerItem> PlayerItems
        {
            get { return playerItems; }
            set 
            {
                // Assigning a new list resets the selection to the first item and raises
                // SelectedItemChanged through SetSelectedItem(0).
                playerItems = value;
                selectedIndex = 0;
                SetSelectedItem(0); 
            }
        }
    }
}
