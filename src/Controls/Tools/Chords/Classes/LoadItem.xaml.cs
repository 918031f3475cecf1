/*
 * Dialog that lists saved chord or scale entries filtered by key and type, then rebuilds the
 * chosen entry's playable items. The key and type menus call LoadList, which refills
 * SaveLoadHelper's shared list behind listBox2. Selecting an entry updates the labels. Load reads
 * the instrument's file through Reader.Read, which sends each line to ReceiveRealLoadText. That
 * callback turns the chosen entry's lines into PlayerItems, and closed hands them to the owner; a
 * null list means the dialog was cancelled.
 */
namespace Main.Controls.Tools.Chords.Classes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Main.Common;

    /// <summary>
    /// Interaction logic for LoadItem.xaml
    /// </summary>
    public partial class LoadItem : UserControl
    {
        /// <summary>
        /// Static, so the Guid of the last loaded entry stays available after the dialog is gone.
        /// </summary>
        public static string selectedObjectGuid = string.Empty;
        private MenuItem selectedKey;
        private MenuItem selectedType;
        /// <summary>
        /// Suffix appended to the path and name to form the file name. TypeMenu_MouseUp sets it to
        /// a space, the menu header and ".txt".
        /// </summary>
        private string type = " Chords.txt";
        /// <summary>
        /// True while the lines being read follow a "name:" line that contains the selected entry's
        /// Guid.
        /// </summary>
        private bool rightName;
        private NewLoadObject item;
        private List<PlayerItem.PlayerItem> items = new List<PlayerItem.PlayerItem>();

        public event ClosedEventHandler closed;

        public LoadItem(string name)
        {
            this.InitializeComponent();
            // The first key and type menu items act as the defaults until the user picks others.
            this.selectedKey = this.whiteLabel2.ContextMenu.Items.GetItemAt(0) as MenuItem;

            this.Announce.Align();
            this.selectedType = this.whiteLabel9.ContextMenu.Items.GetItemAt(0) as MenuItem;
        }

        private void whiteLabel1_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A null item list tells the owner nothing was loaded.
            this.closed(this, null);
        }

        /// <summary>
        /// The ItemsSource is bound only once. After that, LoadToList refills the same shared list
        /// for the key, and the view is sorted by Name.
        /// </summary>
        private void LoadList(string selectedKey)
        {
            if (this.listBox2.ItemsSource == null)
            {
                this.listBox2.ItemsSource = SaveLoadHelper.ListNewLoadObjects;
            }

            SaveLoadHelper.LoadToList(selectedKey, App.UserPath + App.CommandLine + this.type);
            this.listBox2.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            if (this.listBox2.Items.Count > 0)
            {
                this.listBox2.SelectedIndex = 0;
            }
        }

        private void ReceiveRealLoadText(string input)
        {
            // A "name:" line starts a new entry block, and rightName records whether that block is
            // the selected one.
            if (input.Contains("name:"))
            {
                this.rightName = input.Contains(this.item.Guid);
            }
            else if (this.rightName)
            {
                // Lines containing "key:" are skipped. Each other line in the matching block
                // becomes one PlayerItem that shares the entry's key, name and description.
                if (!input.Contains("key:"))
                {
                    PlayerItem.PlayerItem newItem = new PlayerItem.PlayerItem();
                    // GetValueFromString is called twice on the same ref string: the first result
                    // is used as the Guid, the second as the note list.
                    newItem.Guid = new Guid(SaveLoadHelper.GetValueFromString(ref input));
                    newItem.Key = this.item.Key;
                    newItem.Name = this.item.Name;
                    newItem.Description = this.item.Description;
                    newItem.IsSaved = true;
                    // For example, " Chords.txt" marks the items as chords.
                    newItem.IsChord = this.type.Contains("Chord");

                    string noteString = SaveLoadHelper.GetValueFromString(ref input);

                    // A trailing space makes the last "frets,note" pair end at a space, so the
                    // loop can cut every pair the same way.
                    if (noteString[noteString.Length - 1] != ' ')
                    {
                        noteString += ' ';
                    }

                    // Each pass cuts one pair. For "3,5 12,2 ": the first pass gives onSpace 3 and
                    // onComma 1, so frets 3 and note 5, leaving "12,2 ". The next pass gives frets
                    // 12 and note 2, leaving "", which ends the loop. Only one character after the
                    // comma is read as the note.
                    while (noteString.Length > 0)
                    {
                        int onSpace = noteString.IndexOf(' ');

                        int onComma = noteString.IndexOf(',');
                        string val = noteString.Substring(0, onSpace);
                        int frets = Convert.ToInt16(val.Substring(0, onComma));
                        int note = Convert.ToInt16(val.Substring(onComma + 1, 1));
                        newItem.AddNote(note, frets);

                        noteString = noteString.Substring(onSpace + 1);
                    }

                    this.items.Add(newItem);
                }
            }
        }

        private void Load_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With nothing selected, item keeps any earlier selection.
            if (this.listBox2.SelectedIndex >= 0)
            {
                this.item = this.listBox2.SelectedItem as NewLoadObject;
                selectedObjectGuid = this.item.Guid;
            }

            if (this.item != null)
            {
                // A fresh list means closed receives only the items from this load.
                this.items = new List<PlayerItem.PlayerItem>();
                Reader.Read(App.UserPath + App.instrument.Name + this.type, new LineRead(this.ReceiveRealLoadText));
                this.closed(this, this.items);
            }
            else
            {
                this.Announce.Announce("Please select a chord or scale");
            }
        }

        private void listBox2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A description longer than 12 characters shows its first 12 plus "...", while the
            // tooltip keeps the full text. An empty selection hides Load and clears the labels.
            if (e.AddedItems.Count > 0)
            {
                this.Load.FadeIn();
                NewLoadObject item = e.AddedItems[0] as NewLoadObject;
                this.label1.Content = "Name: " + item.Name;
                this.label4.Content = "Alternates: " + item.NrOfAlternates;
                this.label5.ToolTip = item.Description;

                if (item.Description.Length > 12)
                {
                    this.label5.Content = "Description: " + item.Description.Substring(0, 12) + "...";
                }
                else
                {
                    this.label5.Content = "Description: " + item.Description;
                }
            }
            else
            {
                this.Load.FadeOut();
                this.label4.Content = "Alternates:";
                this.label5.Content = "Description: ";
                this.label1.Content = "Name:";
            }
        }

        private void whiteLabel2_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.whiteLabel2.ContextMenu.IsOpen = true;
            // Marking the event handled keeps the MouseUp from bubbling on to parent handlers.
            e.Handled = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadList(this.selectedKey.Header.ToString());

            if (this.listBox2.Items.Count > 0)
            {
                this.listBox2.SelectedIndex = 0;
            }
        }

        private void KeyMenu_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicks that land on the menu itself, rather than on an item, are ignored.
            if (e.Source is MenuItem)
            {
                this.selectedKey = e.Source as MenuItem;
                this.LoadList(this.selectedKey.Header.ToString());
                this.whiteLabel2.TextContent = this.selectedKey.Header.ToString();
            }
        }

        private void TypeMenu_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.selectedType = e.Source as MenuItem;

            if (this.selectedType != null)
            {
                this.whiteLabel9.TextContent = this.selectedType.Header.ToString();
                // A header X gives the file suffix " X.txt". The list is reloaded straight away
                // for the current key.
                this.type = " " + (e.Source as MenuItem).Header.ToString() + ".txt";

                if (this.selectedKey != null)
                {
                    this.LoadList(this.selectedKey.Header.ToString());
                }
            }
        }

        private void whiteLabel9_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.whiteLabel9.ContextMenu.IsOpen = true;
            e.Handled = true;
        }
    }
}
