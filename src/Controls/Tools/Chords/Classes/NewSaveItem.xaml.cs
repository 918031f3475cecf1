/*
 * Saves the current chord or scale notes into the user's chord or scale list file, under a key and
 * name the user picks. The constructor loads the entries for the first key in the key menu, and
 * choosing another key reloads them. Selecting an entry fades the Save button in, and the popup
 * can add a new named entry that is not yet in the file. SaveItem streams the list file through
 * Reader into temp.txt, with TextReceiverSave adding lines along the way, and then raises closed
 * with true. The fields obj2, rightKey and saved carry state between the separate callback calls.
 */
#region Using directives
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Xna.Framework.Audio;

using Main.Common;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
#endregion

namespace Main.Controls.Tools.Chords.Classes
{
    public partial class NewSaveItem
    {
        #region Variables & constructor

        /// <summary>
        /// Raised with false by the close click and with true after a save.
        /// </summary>
        public event SaveClosedHandler closed;

        public PlayerItem.PlayerItem item;

        /// <summary>
        /// The chord or scale list file, set in LoadToList and read again by SaveItem.
        /// </summary>
        string path;
        MenuItem selectedKey;
        /// <summary>
        /// The entry chosen when Save was clicked; TextReceiverSave reads it for every line it
        /// copies.
        /// </summary>
        NewLoadObject obj2;
        /// <summary>
        /// True while the lines being copied sit under the header for obj2's key; it changes only
        /// on lines containing "key:".
        /// </summary>
        bool rightKey;
        /// <summary>
        /// Keeps the name line of a new entry from being written more than once.
        /// </summary>
        bool saved;

        public NewSaveItem(PlayerItem.PlayerItem item)
        {
            InitializeComponent();
            this.item = item;
            // Save stays hidden until a list entry is selected, which fades it in.
            Save.FadeOut();

            if (item.IsChord) { label6.Content = "Save Chord As..."; }
            else { label6.Content = "Save Scale As..."; }
            // The first item of the key menu is the starting key.
            selectedKey = (whiteLabel2.ContextMenu.Items.GetItemAt(0) as MenuItem);
            LoadToList(selectedKey.Header.ToString());
        }
        #endregion

        #region private methods
        void CloseClick(object sender, MouseButtonEventArgs e)
        {
            closed(this, false);
        }

        private void LoadToList(string selectedKeyName)
        {
            if (App.instrument != null)
            {
                if (item.IsChord)
                {
                    path = App.ChordPath.ToString();
                }
                else
                {
                    path = App.ScalesPath.ToString();
                }

                // Bound only the first time, so the list box keeps showing
                // SaveLoadHelper.ListNewLoadObjects across key changes.
                if (listBox2.ItemsSource == null)
                {
                    listBox2.ItemsSource = SaveLoadHelper.ListNewLoadObjects;
                }

                SaveLoadHelper.LoadToList(selectedKeyName, path);

                listBox2.Items.SortDescriptions.Add(
                    new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));

                // Selecting the first entry runs listBox2_SelectionChanged, which fades Save in
                // and fills the labels.
                if (listBox2.Items.Count > 0)
                {
                    listBox2.SelectedIndex = 0;
                }
            }
        }

        #region Saving
        /// <summary>
        /// Called for each piece of the file at path while it is copied to temp.txt. The input is
        /// echoed first, so anything added lands after the line that triggered it.
        /// </summary>
        private void TextReceiverSave(string input)
        {
            Reader.Write(input);

            // A new entry has no line in the file yet, so its name line is inserted right after
            // its key's header.
            if (obj2.NewlyCreated)
            {
                // For example, with obj2.Key "C", only the line "key:C:" sets rightKey to true,
                // and any other key header sets it back to false.
                if (input.Contains("key:")) { rightKey = input == "key:" + obj2.Key + ":"; }
                if (rightKey && !saved)
                {
                    Reader.Write("\tname:" + obj2.Name + ":description:" + obj2.Description + ":guid:" + obj2.Guid + ":");
                    Write();
                    saved = true;
                }
            }
            else
            {
                // An existing entry's line holds its guid, so a notes line is appended directly
                // after it.
                if (input.Contains(obj2.Guid.ToString()))
                {
                    Write();
                }
            }
        }

        private void Write()
        {
            // For example, notes at fret 3 string 2 and fret 0 string 1 give "3,2 0,1 ", written
            // as "\t\tguid:<fresh guid>:notes:3,2 0,1 :". Every notes line gets its own new guid.
            StringBuilder sb = new StringBuilder();
            foreach (Note note in item.Notes)
            {
                sb.Append(note.FretNr);
                sb.Append(",");
                sb.Append(note.StringNr);
                sb.Append(" ");
            }
            Reader.Write("\t\t" +
                "guid:" + Guid.NewGuid() + ":" +
                "notes:" + sb + ":");
        }
        #endregion
        #endregion

        private void SaveItem(object sender, MouseButtonEventArgs e)
        {
            // With nothing selected, obj2 keeps whatever it held before.
            if (listBox2.SelectedIndex >= 0) { obj2 = listBox2.SelectedItem as NewLoadObject; }
            if (obj2 != null)
            {
                Reader.OpenWriter(App.UserPath + "\\temp.txt");
                Reader.Read(path, TextReceiverSave);
                // The writer is closed before Reader.Replace, so the copied text is complete when
                // Replace runs.
                Reader.CloseWriter();
                Reader.Replace();
                closed(this, true);
            }
        }

        private void listBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                Save.FadeIn();
                NewLoadObject obj = e.AddedItems[0] as NewLoadObject;
                label1.Content = "Name: " + obj.Name;
                label4.Content = "Alternates: " + obj.NrOfAlternates.ToString();

                if (!string.IsNullOrEmpty(obj.Description))
                {
                    label5.ToolTip = obj.Description;
                    // For example, "Open position voicing" shows as "Description: Open
                    // positio..."; the full text stays in the tooltip.
                    if (obj.Description.Length > 12)
                    {
                        label5.Content = "Description: " + obj.Description.Substring(0, 12) + "...";
                    }
                    else
                    {
                        label5.Content = "Description: " + obj.Description;
                    }
                }
                else
                {
                    label5.Content = "Description: ";
                }
            }
            else
            {
                // With the selection cleared, Save is hidden and the labels go back to their bare
                // captions.
                Save.FadeOut();
                label4.Content = "Alternates: ";
                label5.Content = "Description: ";
                label1.Content = "Name: ";
            }
        }

        private void whiteLabel2_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ContextMenu contextMenu = (sender as WhiteLabel).ContextMenu;
            contextMenu.PlacementTarget = this;
            contextMenu.IsOpen = true;
            // Marking the event handled stops the mouse-up from being handled any further along
            // its route.
            e.Handled = true;
        }

        private void PopUpClosed(object sender, string name, string desc)
        {
            // The popup is removed whatever the result; an empty name adds no entry.
            Grid.Children.Remove(sender as PopUp);
            if (!string.IsNullOrEmpty(name))
            {
                // The new entry takes the current key and NewlyCreated, so saving it inserts its
                // name line under that key's header.
                NewLoadObject obj1 = new NewLoadObject();
                obj1.Description = desc;
                obj1.Guid = Guid.NewGuid().ToString();
                obj1.Key = selectedKey.Header.ToString();
                obj1.Name = name;
                obj1.NewlyCreated = true;

                bool nameExists = false;

                // The loop variable hides the field obj2. Names match without regard to case, so
                // "Minor" selects an existing "minor" instead of adding a duplicate.
                foreach (NewLoadObject obj2 in listBox2.Items)
                {
                    if (obj2.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        listBox2.SelectedItem = obj2;
                        nameExists = true;
                    }
                }
                if (nameExists)
                {
                    MessageBox.Show("Name already excists. Description will be discarded.",
                        App.AppTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    // The entry is only in memory until it is saved.
                    SaveLoadHelper.ListNewLoadObjects.Add(obj1);
                    listBox2.SelectedItem = obj1;
                }
            }
            listBox2.Items.SortDescriptions.Add(
                new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
        }

        #region context menu events
        private void ContextMenu_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a click on a menu item changes the key and reloads the list.
            if (e.Source is MenuItem)
            {
                selectedKey = e.Source as MenuItem;
                whiteLabel2.TextContent = selectedKey.Header.ToString();
                LoadToList(selectedKey.Header.ToString());
            }
        }
        #endregion

        #region popup events
        private void PopUpShow(object sender, MouseButtonEventArgs e)
        {
            PopUp p = new PopUp();
            // PopUpClosed takes the popup out of Grid again.
            p.closed += PopUpClosed;
            Grid.Children.Add(p);
        }
        #endregion
    }
}
