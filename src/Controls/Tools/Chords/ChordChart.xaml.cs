/*
 * Builds the chord and scale editor: it adds Save and Delete entries to the file menu, creates the
 * Draw surface, and passes user actions to App.instrument and to the Begin player. A Mode value
 * decides which of Save and Delete is enabled: a new unsaved item allows Save, and a loaded item
 * allows Delete. Most handlers do nothing while Begin.IsPlaying. The Alternate label shows only
 * when more than one item is loaded. Setup must run before the handlers, because it creates the
 * menu items, load dialog and drawing surface they use.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Input;
using Main.Common;
using Main.Common.Audio;
using Main.Controls.Tools.Chords.Classes;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using Microsoft.Xna.Framework;

namespace Main.Controls.Tools.Chords
{
    /// <summary>
    /// Interaction logic for ChordChart.xaml
    /// </summary>
    public partial class ChordChart : UserControl
    {
        /// <summary>
        /// UpdateSaveDelete reads this value: safe enables only Save, delete enables only Delete,
        /// and none enables neither.
        /// </summary>
        private enum Mode
        {
            none,
            safe,
            delete
        };
		
		
        Mode mode = Mode.safe;
        Draw draw;
        MenuItem save;
        MenuItem delete;
        LoadItem loadItem;

        public ChordChart()
        {
            InitializeComponent();
        }

        public void Setup()
        {
            // The load dialog is built once here and added to canvas1 again each time Open is
            // clicked.
            loadItem = new LoadItem(App.instrument.Name);
            loadItem.closed += LoadClosed;

            // Player_finished resets the Play label when playback ends without the Stop button.
            Begin.finished += Player_finished;

            save = new MenuItem();
            save.Header = "Save";
            save.IsEnabled = true;
            save.Click += SaveDelete;
            fileMenu.ContextMenu.Items.Add(save);

			
            delete = new MenuItem();
            delete.Header = "Delete";
            delete.IsEnabled = false;
            delete.Click += SaveDelete;
            fileMenu.ContextMenu.Items.Add(delete);
            
            draw = new Draw();
            
			
            canvas1.Children.Add(draw);

            // Starts with one empty chord, so the editor opens with an item to draw and save.
            App.instrument.CreateEmptyItem(true);
            Announce.Align();
            AlternateLabel.FadeOut();
        }

        private void CheckAlternate()
        {
            if (App.instrument.PlayerItems.Count > 1)
            {
                AlternateLabel.FadeIn();
            }
            else
            {
                AlternateLabel.FadeOut();
            }
        }

        private void LoadClosed(object sender, List<PlayerItem> items)
        {
            LoadItem item = sender as LoadItem;
            canvas1.Children.Remove(item);
            // A null list leaves the current items as they were. A non-empty loaded list switches
            // to delete mode so the loaded item can be removed. CheckAlternate runs either way.
            if (items != null)
            {
                App.instrument.PlayerItems = items;
                if (items.Count > 0)
                {
                    mode = Mode.delete;
                    UpdateSaveDelete();
                }
                CheckAlternate();  
            }
        }

        private void Rotate(object sender, MouseButtonEventArgs e)
        {
            
                if (!Begin.IsPlaying)
                {
                    // Flips the drawing and stores the opposite Reversed setting, so the
                    // orientation is kept after a restart.
                    draw.Rotate();
                    if (Main.Properties.Settings.Default.Reversed == false)
                        Main.Properties.Settings.Default.Reversed = true;
                    else
                        Main.Properties.Settings.Default.Reversed = false;
                    Main.Properties.Settings.Default.Save();
                }
            
        }
        
        
		
        private void Player_finished()
        {
            // Dispatcher.Invoke runs the reset on the label's UI thread, so the finished event may
            // come from another thread.
            whiteLabel3.Dispatcher.Invoke
                        (System.Windows.Threading.DispatcherPriority.Normal,
                            new Action
                                (
                                    delegate()
                                    {
                                        whiteLabel3.TextContent = "Play";
                                        fileMenu.FadeIn();

                                        CheckAlternate();
                                    }
                                ));
        }

        /// <summary>
        /// The Draw surface is rebuilt rather than updated, because Instrument.Zoom changes scale,
        /// height and note size that Draw used on creation. Note X and Y coordinates are then
        /// recomputed for the new scale.
        /// </summary>
        private void Zoom(object sender, MouseButtonEventArgs e)
        {
                if (!Begin.IsPlaying)
                {
                    draw.Clean();
                    canvas1.Children.Remove(draw);
                    draw = null;
                    App.instrument.Zoom();
                    draw = new Draw();
                    canvas1.Children.Add(draw);
                    if (App.instrument.GetSelectedItem() != null)
                        App.instrument.GetSelectedItem().UpdateXCoord();
                    draw.DrawNotes(true);
                }
            
        }

        /// <summary>
        /// The XAML headers are "New Chord" and "New Scale"; any other header makes a scale.
        /// </summary>
        private void NewItem(object sender, EventArgs e)
        {
            if ((sender as MenuItem).Header.Equals("New Chord"))
            {
                App.instrument.CreateEmptyItem(true);
            }
            else
            {
                App.instrument.CreateEmptyItem(false);
            }
            // A new item is unsaved, so only Save is enabled.
            mode = Mode.safe;
            UpdateSaveDelete();
            CheckAlternate();
        }
        
        private void FileClick(object sender, MouseButtonEventArgs e)
        {
                if (!Begin.IsPlaying)
                {
                    fileMenu.ContextMenu.IsOpen = true;
                }
        }

        private void UpdateSaveDelete()
        {
            if (mode == Mode.safe)
            {
                save.IsEnabled = true;
                delete.IsEnabled = false;
            }
            else if (mode == Mode.delete)
            {
                save.IsEnabled = false;
                delete.IsEnabled = true;
            }
            else if (mode == Mode.none)
            {
                save.IsEnabled = false;
                delete.IsEnabled = false;
            }

            fileMenu.ContextMenu.Items.Refresh();
        }
        
        private void CloseClick(object sender, MouseButtonEventArgs e)
        {
            Begin.Stop();
        }

        private void SaveDelete(object sender, RoutedEventArgs e)
        {
            if (!Begin.IsPlaying)
            {
                if (mode == Mode.delete)
                {
                    // A saved item is removed from the file first, and then from the in-memory
                    // list in every case. If the list is left empty, a new empty item of the same
                    // kind replaces it and mode returns to safe.
                    PlayerItem item = App.instrument.GetSelectedItem();
                    if ((item != null) && (item.IsSaved))
                        DeleteHelper.DeleteItem(item, LoadItem.selectedObjectGuid);

                    App.instrument.DeleteItem(item.Guid);
                    CheckAlternate();
                    draw.DrawNotes(true);

                    string chordOrScale = "chord";
                    if (item.IsChord == false)
                        chordOrScale = "scale";
                    if (App.instrument.GetSelectedItem() == null)
                    {
                        mode = Mode.safe;
                        App.instrument.CreateEmptyItem(item.IsChord);
                        Announce.Announce("Deleted. New " + chordOrScale + " created"); 
                    }
                    else
                        Announce.Announce("Deleted");

                    UpdateSaveDelete();
                }
                else if (mode == Mode.safe)
                {
                    // In safe mode the save dialog opens over the canvas, and SaveClosed handles
                    // the result.
                    NewSaveItem save = new NewSaveItem(App.instrument.GetSelectedItem());
                    canvas1.Children.Add(save);
                    save.closed += SaveClosed;
                }
                
            }
            
        }

        
        

        private void SaveClosed(object sender, bool result)
        {
            // After a successful save the item list is replaced by a new empty item of the same
            // kind, and mode stays safe. The dialog is removed from the canvas whatever the
            // result.
            if (result == true)
            {
                UpdateSaveDelete();

                NewSaveItem save = sender as NewSaveItem;
                save.closed -= SaveClosed;

                bool isChord = App.instrument.GetSelectedItem().IsChord;
                Announce.Announce("Saved.");
                App.instrument.CreateEmptyItem(isChord);
                mode = Mode.safe;

                UpdateSaveDelete();
            }
            NewSaveItem ns = sender as NewSaveItem;
            canvas1.Children.Remove(ns);
        }


        private void OpenClick(object sender, RoutedEventArgs e)
        {
            
            if (!Begin.IsPlaying)
            {
                if (Begin.IsPlaying)
                    Play(null, null);
                canvas1.Children.Add(loadItem);
                e.Handled = true;
            }
        }

        private void Alternate(object sender, MouseButtonEventArgs e)
        {
            
            // The number announced is SetSelectedItem's return value, the 1-based position of the
            // newly selected item.
            if ((!Begin.IsPlaying) && (App.instrument.PlayerItems.Count > 1))
            {
                int i = App.instrument.SetSelectedItem(1);
                Announce.Announce("Alternate # " + i.ToString());
            }
        }
        
        private void Play(object sender, MouseButtonEventArgs e)
        {
            // The label text doubles as state, "Stop" while playing and "Play" otherwise. The file
            // menu and Alternate label are hidden during playback.
            if (Begin.IsPlaying)
            {
                whiteLabel3.TextContent = "Play";
                fileMenu.FadeIn();
                CheckAlternate();
                Begin.Stop();
            }
            else
            {
                if (App.instrument.GetSelectedItem() != null)
                {
                    whiteLabel3.TextContent = "Stop";
                    fileMenu.FadeOut();
                    AlternateLabel.FadeOut();
                    // Scale notes are sorted before playing using Note.CompareTo: by string
                    // ascending, then by fret descending within a string.
                    if (App.instrument.GetSelectedItem().IsChord == false)
                        App.instrument.GetSelectedItem().Notes.Sort();
                    Begin.Play(App.instrument.GetSelectedItem());
                }
            }
        }

    }

}
